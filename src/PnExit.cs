/*
 * Runs the exit confirmation panel. Yes and No record the choice, play the Out animations on the
 * fade and the panel, and play the click sounds if sound is on. TriggerAnimExit reads the recorded
 * choice and then either quits or hides the panel and the fade.
 */
using UnityEngine;

public class PnExit : MonoBehaviour {

    public GameObject fade;
    private Animator animFade;

    private Animator animExit;

    private int typeSelect;//1 yes,2 no

    public AudioSource audioClick;
    public AudioSource audioChain;

    ManagerMusic managerMusic;
	// Use this for initialization
	void Start () {
        animExit = gameObject.GetComponent<Animator>();
        animFade = fade.GetComponent<Animator>();

        managerMusic = new ManagerMusic();
    }
	
    /// <summary>
    /// Yes this instance.
    /// </summary>
    public void Yes()
    {
        typeSelect = 1;
        animFade.Play("Out");
        animExit.Play("Out");

        if (managerMusic.GetSound())
        {
            audioClick.Play();
            audioChain.Play();
        }
    }

    public void No()
    {
        typeSelect = 2;
        animFade.Play("Out");
        animExit.Play("Out");

        if (managerMusic.GetSound())
        {
            audioClick.Play();
            audioChain.Play();
        }
    }

    /// <summary>
    /// Time scale goes back to 1 whichever choice was made. Choice 1 quits, and any other value,
    /// including the default 0, hides both objects.
    /// </summary>
    public void TriggerAnimExit()
    {
        Time.timeScale = 1;
        if(typeSelect == 1)
        {
            Application.Quit();
        }
        else
        {
            fade.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
