/*
 * Reads and writes the sound and music on/off settings in PlayerPrefs as ints, with 1 meaning on
 * and a missing key counting as on.
 */
using UnityEngine;

public class ManagerMusic
{

    public bool GetSound()
    {

        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            return true;
        }
        return false;
    }

    public bool GetMusic()
    {
        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            return true;
        }
        return false;
    }

    public void SetSound(bool isOn)
    {
        if (isOn)
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
        }
    }

    /// <summary>
    /// Unlike SetSound, this takes no value and flips the stored music setting.
    /// </summary>
    public void SetMusic()
    {
        if (GetMusic())
        {
            PlayerPrefs.SetInt("music", 0);
        }
        else
        {
            PlayerPrefs.SetInt("music", 1);
        }
    }
}
