/*
 * Ends the game through canvasController.GameOver when a collider tagged "Zombie" enters this
 * trigger.
 */
using UnityEngine;

public class CollGameover : MonoBehaviour {
	public CanvasController canvasController;

	private void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Zombie") {
			canvasController.GameOver ();
		}
	}
}
