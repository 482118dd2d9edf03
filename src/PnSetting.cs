/*
 * Drives the settings panel. Start sets the sound and music button sprites from the saved
 * settings, and the button handlers toggle each setting and update the sprite and audio. Close
 * plays the Out animations, and TriggerAnimSetting then hides the panel and its fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class PnSetting : MonoBehaviour
{
    ManagerMusic managerMusic;
    public GameObject fade;
    private Animator animFade;

    private Animator animSetting;

    public Button btnSound;
    public Button btnMusic;

    public Sprite soundOn;
    public Sprite soundOff;
   

    public Sprite musicOn;
    public Sprite musicOff;

    public AudioSource audioClick;
    public AudioSource audioChain;

    public AudioSource audioBGMenu;
    // Use this for initialization
    void Start()
    {
        
        managerMusic = new ManagerMusic();

        animSetting = gameObject.GetComponent<Animator>();
        animFade = fade.GetComponent<Animator>();

        if(managerMusic.GetSound())
        {
            btnSound.image.sprite = soundOn;
        }
        else
        {
            btnSound.image.sprite = soundOff;
        }

        if(managerMusic.GetMusic())
        {
            btnMusic.image.sprite = musicOn;
        }
        else
        {
            btnMusic.image.sprite = musicOff;
        }

       
    }

    public void Sound()
    {
        // The click plays only when sound is being turned on, because the setting is checked
        // before it changes.
        if (managerMusic.GetSound())
        {
            btnSound.image.sprite = soundOff;
            managerMusic.SetSound(false);
        }
        else
        {
            btnSound.image.sprite = soundOn;
            managerMusic.SetSound(true);
            audioClick.Play();
        }
    }

    public void Music()
    {
        // SetMusic flips the stored flag first, so the next read gives the new state: on restarts
        // the menu music with a click, and off stops it.
        managerMusic.SetMusic();

        if (managerMusic.GetMusic())
        {
            btnMusic.image.sprite = musicOn;
            audioClick.Play();
            audioBGMenu.Play();
        }
        else
        {
            btnMusic.image.sprite = musicOff;
            audioBGMenu.Stop();
        }
    }

    public void Close()
    {
        animFade.Play("Out");
        animSetting.Play("Out");

        if (managerMusic.GetSound())
        {
            audioClick.Play();
            audioChain.Play();
        }
    }

    public void TriggerAnimSetting()
    {
        // Time scale is set back to 1 whenever the panel closes.
        Time.timeScale = 1;
        fade.SetActive(false);
        gameObject.SetActive(false);
    }
}
