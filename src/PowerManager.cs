/*
 * Runs two paid powers and the coin balance that pays for them. The balance is loaded from
 * PlayerPrefs key "Coin", saved back after every charge or reward, and shown in txtCoin. ShowPower
 * pauses the game and opens the panel. Each power charges coins only if the balance covers it,
 * then always calls ExitPower. The meteor power plays effects and kills every zombie after a
 * delay, while lightning kills them all at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PowerManager : MonoBehaviour {

    [SerializeField]
    private GameObject pnShowPower;
    [SerializeField]
    private GameObject btnShowPower;
    [SerializeField]
    private GameObject pnFade;

    private ManagerZombie managerZombie;

    [SerializeField]
    private GameObject posStartLightning, preLightning;
    [SerializeField]
    private Transform tranMeteorStorm;

    private int coin;
    public Text txtCoin;

    // Use this for initialization
    void Start () {
        managerZombie = gameObject.GetComponent<ManagerZombie>();
        coin = PlayerPrefs.GetInt("Coin", 0);
        txtCoin.text = coin + "";
	}

    /// <summary>
    /// Sets the balance on screen only; it reaches PlayerPrefs at the next purchase or
    /// IncreaseCoin.
    /// </summary>
    public void Test()
    {
        coin = 180;
        txtCoin.text = coin + "";
    }

    public void PowerMeteorite()
    {
        if (coin >= ConstanGame.COIN_METEORITE)
        {
            coin -= ConstanGame.COIN_METEORITE;
            PlayerPrefs.SetInt("Coin", coin);
            txtCoin.text = coin + "";
            for (int i = 0; i < tranMeteorStorm.childCount; i++)
            {
                // Every child of tranMeteorStorm must carry a ParticleSystem here and an
                // AudioSource for MusicExplosion.
                tranMeteorStorm.GetChild(i).gameObject.GetComponent<ParticleSystem>().Play();
            }
            StartCoroutine(ZombieDie());
            StartCoroutine(MusicExplosion());
        }
        // Runs even when the power is too expensive, so the panel always closes and time resumes.
        // The coroutines above wait in scaled time, so they only advance once this sets timeScale
        // back to 1.
        ExitPower();
    }

    IEnumerator MusicExplosion()
    {
        for (int i = 0; i < tranMeteorStorm.childCount; i++)
        {
            // Each sound waits a random 0.5–0.7 s after the previous one; with three children the
            // last plays roughly 1.5–2.1 s in.
            yield return new WaitForSeconds(Random.Range(0.5f, 0.7f));
            tranMeteorStorm.GetChild(i).gameObject.GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator ZombieDie()
    {
        yield return new WaitForSeconds(2);
        List<GameObject> lsZombie = managerZombie.GetListZombie();
        // Counting down from the end keeps the index valid if BulletFinal shrinks the same list.
        for (int i = lsZombie.Count - 1; i >= 0; i--)
        {
            lsZombie[i].GetComponent<GeneralZombie>().BulletFinal();
        }
    }

    public void IncreaseCoin()
    {
        coin += 20;
        PlayerPrefs.SetInt("Coin", coin);
        txtCoin.text = coin + "";
    }

    public void PowerLightning()
    {
        if (coin >= ConstanGame.COIN_LIGHTNING)
        {
            coin -= ConstanGame.COIN_LIGHTNING;
            PlayerPrefs.SetInt("Coin", coin);
            txtCoin.text = coin + "";
            List<GameObject> lsZombie = managerZombie.GetListZombie();
            for (int i = lsZombie.Count - 1; i >= 0; i--)
            {
                GeneralZombie zombie = lsZombie[i].GetComponent<GeneralZombie>();
                GameObject lightning = Instantiate(preLightning);
                ArcReactor_Arc arc = lightning.GetComponent<ArcReactor_Arc>();
                // The bone is read before BulletFinal runs, so the arc is anchored to the zombie
                // as it was when hit.
                arc.shapeTransforms[0] = posStartLightning.transform;
                arc.shapeTransforms[1] = zombie.GetBone().transform;
                zombie.BulletFinal();
            }
            gameObject.GetComponent<AudioSource>().Play();
        }
        ExitPower();
    }

    public void ShowPower()
    {
        pnFade.SetActive(true);
        pnShowPower.SetActive(true);
        pnShowPower.GetComponent<Animator>().Play("In");
        btnShowPower.SetActive(false);
        // A timeScale of 0 freezes physics, scaled-time coroutines and Time.deltaTime-based motion
        // while the panel is open.
        Time.timeScale = 0;
    }

    public void ExitPower()
    {
        Time.timeScale = 1;
        pnFade.SetActive(false);
        pnShowPower.GetComponent<Animator>().Play("Out");
        btnShowPower.SetActive(true);
    } 
}
