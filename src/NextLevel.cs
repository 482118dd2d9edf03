/*
 * Drives the level-complete panel the same way the game-over panel works, with a third choice,
 * Next. AfterAnimation restores time scale and clears CanvasController.isGameOverOrNext before
 * loading.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {

    public CanvasController canvasController;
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

	public void RePlay() {
		if (managerMusic.GetSound ()) {
			audioClick.Play ();
		}
		function = 2;
		OperatorGeneral ();
	}

	public void Next() {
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

	/// <summary>
	/// The panel was opened with time scale 0, so time must be set back to 1 here or the loaded
	/// scene would stay frozen.
	/// </summary>
	public void AfterAnimation() {
        fade.SetActive(false);
        Time.timeScale = 1;
		CanvasController.isGameOverOrNext = false;
        switch(function) {
		case 1:
			Application.LoadLevel (1);
			break;		
		case 2:
			Application.LoadLevel (Application.loadedLevel);
			break;
		case 3:
			// The saved level is raised before the reload, so the new scene's
			// CanvasController.Awake reads the next level from PlayerPrefs.
			canvasController.IncreaseLevel ();
			Application.LoadLevel (Application.loadedLevel);
			break;
		}
		gameObject.SetActive (false);
	}
}
