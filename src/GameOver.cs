/*
 * Drives the game-over panel: Menu and Retry play a click if sound is on, store the choice and
 * start the Out animations of the panel and the fade. AfterAnimation then hides the fade, restores
 * time scale, clears CanvasController.isGameOverOrNext and loads scene index 1 or reloads the
 * current scene.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public AudioSource audioClick;
	private ManagerMusic managerMusic;
	public GameObject fade;

	private int function;

	private void Start () {
	    managerMusic = new ManagerMusic();
	    if(managerMusic.GetMusic()) {
	        gameObject.GetComponent<AudioSource> ().Play ();
	    }
	}

	public void Menu() {
		if (managerMusic.GetSound ()) {
			audioClick.Play ();
		}
		function = 1;
		OperatorGeneral ();
	}

	public void Retry() {
		if (managerMusic.GetSound ()) {
			audioClick.Play ();
		}
		function = 2;
		OperatorGeneral ();
	}

	private void OperatorGeneral() {
		fade.GetComponent<Animator> ().Play ("Out");
		gameObject.GetComponent<Animator> ().Play ("Out");
	}

	public void AfterAnimation() {
		fade.SetActive (false);
		Time.timeScale = 1;
		CanvasController.isGameOverOrNext = false;
		// With no button pressed, function is still 0 and only the panel is hidden.
		switch(function) {
		case 1:
			Application.LoadLevel (1);
			break;		
		case 2:
			Application.LoadLevel (Application.loadedLevel);
			break;
		}
		gameObject.SetActive (false);
	}
}
