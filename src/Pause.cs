/*
 * Drives the pause panel opened by CanvasController.PauseGame. Each button plays a click if sound
 * is on, stores its choice and starts the Out animations. AfterAnimation restores time scale to 1,
 * then resumes, reloads the scene or loads scene index 1.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	public AudioSource audioClick;
	private ManagerMusic managerMusic;
	public GameObject fade;

	private int function;

	private void Start () {
		managerMusic = new ManagerMusic ();
	}

	public void Continue() {
		if (managerMusic.GetSound ()) {
			audioClick.Play ();
		}
		function = 1;
		OperatorGeneral ();
	}

	public void Replay() {
		if (managerMusic.GetSound ()) {
			audioClick.Play ();
		}
		function = 2;
		OperatorGeneral ();
	}

	public void Menu() {
		if (managerMusic.GetSound ()) {
			audioClick.Play ();
		}
		function = 3;
		OperatorGeneral ();
	}

	private void OperatorGeneral() {
		fade.GetComponent<Animator> ().Play ("Out");
		gameObject.GetComponent<Animator> ().Play ("Out");
	}

	public void AfterAnimation() {
        fade.SetActive(false);
        Time.timeScale = 1;

		switch(function) {
		case 1:
			// Continue needs no load; restoring time scale above resumes play.
			break;		
		case 2:
			Application.LoadLevel (Application.loadedLevel);
			break;
		case 3:
			Application.LoadLevel (1);
			break;
		}
		gameObject.SetActive (false);
	}
}
