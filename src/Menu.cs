/*
 * Handles the main menu buttons for play, settings, sound muting and exit. The stored sound
 * setting decides whether the click and chain sounds play, and muting zeroes audioChain's volume
 * and swaps the button sprite. Start creates managerMusic, so it has to run before any button
 * handler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{

    ManagerMusic managerMusic;
    public float timeFade;
    [SerializeField]
    private AudioSource audioClick;
    [SerializeField]
    private AudioSource audioChain;

    [SerializeField]
    private Sprite muteAudio;
    [SerializeField]
    private Sprite normalAudio;
    [SerializeField]
    private GameObject objExitGame;
    [SerializeField]
    private GameObject objThankYou;
    [SerializeField]
    private Image ButtonImageAudio;
    // Use this for initialization

    void Start()
    {
        managerMusic = new ManagerMusic();
        if (!managerMusic.GetSound())
        {
            audioChain.volume = 0;
            ButtonImageAudio.sprite = muteAudio;
        }
    }

    public void Play()
    {
        

        if (managerMusic.GetSound())
        {
            audioClick.Play();
        }
        // Scene index 2 loads right after the click sound starts.
        SceneManager.LoadScene(2);
    }

    public void Setting()
    {
        if (managerMusic.GetSound())
        {
            audioClick.Play();
            audioChain.Play();
        }
    }

    /// <summary>
    /// Sets the setting audio.
    /// </summary>
    public void SettingAudio()
    {
        // Flips the stored sound setting and keeps audioChain's volume and the button sprite in
        // step with it.
        if (managerMusic.GetSound())
        {
            managerMusic.SetSound(false);
            audioChain.volume = 0;
            ButtonImageAudio.sprite = muteAudio;
        }
        else if (!managerMusic.GetSound())
        {
            managerMusic.SetSound(true);
            audioChain.volume = 1;
            ButtonImageAudio.sprite = normalAudio;
        }
    }

    public void ButtonYesExitGame()
    {
        objExitGame.SetActive(false);
        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch { }
        objThankYou.SetActive(true);
        StartCoroutine(WaitExitGame());
    }

    IEnumerator WaitExitGame()
    {
        yield return new WaitForSeconds(3f);
        Application.Quit();
    }

}
