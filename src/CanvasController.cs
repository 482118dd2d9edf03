/*
 * Runs the in-level HUD and end-of-level flow. It holds the sunflower count that pays for plants
 * and shows the level. After every change to that count, it enables or greys each chosen plant
 * card by its price. FinishGame and GameOver freeze time, show their panel with the fade and set
 * the static isGameOverOrNext flag, which stops Escape from pausing; those panels' scripts later
 * restore time and clear the flag. Finishing a level also unlocks plants in PlayerPrefs, which
 * PnChooseFruit reads when the next scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour {

    public Text txtSunflower;
    public int sunflower;
	public Text txtLevel;
	/// <summary>
	/// Zero-based level read from the "Level" key; the label shows it plus one, so a saved 0 reads
	/// "1".
	/// </summary>
	private int levelCurrent;

    public PnChooseFruit pnChooseFruit;

    private GameObject[] pnFruitSpawns;

    public GameObject pnNextLevel;
    public GameObject pnGamOver;
    public GameObject pnPause;
    public GameObject pnFade;
    public static bool isGameOverOrNext;
    public ManagerZombie managerZombie;

    private ManagerMusic managerMusic;
    public AudioSource audioClick;
    public Image iNumbCanDrag;
    public Text txtNumbCanDrag;
    private int numHelpCanDrag;
    /// <summary>
    /// Lock object for the drag counter; it is created only in SetUpNumbCanDrag, so that must run
    /// before ChangeNumbCanDrag or GetNumCanDrag.
    /// </summary>
    private System.Object syncObj;

    public PowerManager powerManager;

    private void Awake() {
		sunflower = 100;
		txtSunflower.text = sunflower.ToString ();
		levelCurrent = PlayerPrefs.GetInt ("Level",0);
		txtLevel.text = (levelCurrent+1).ToString ();

		managerMusic = new ManagerMusic ();
		if (managerMusic.GetSound ()) {
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

    public void SetUpNumbCanDrag(int _numb) {
        syncObj = new System.Object();
        // -1 means no limit: the counter image is not activated here and the count is not set.
        if(_numb == -1) {
            return;
        }
        numHelpCanDrag = _numb;
        iNumbCanDrag.gameObject.SetActive(true);
        txtNumbCanDrag.text = numHelpCanDrag + "";
    }

    public void ChangeNumbCanDrag(int _numb) {
        lock (syncObj) {
            if (iNumbCanDrag.isActiveAndEnabled) {
                numHelpCanDrag += _numb;
                txtNumbCanDrag.text = numHelpCanDrag + "";
            }
        }
    }

    public int GetNumCanDrag() {
        lock (syncObj) {
            // While the counter image is inactive this reports -1, matching the no-limit value
            // passed to SetUpNumbCanDrag.
            return iNumbCanDrag.isActiveAndEnabled? numHelpCanDrag : -1;
        }
    }

	private void Update() {
		if (Input.GetKeyDown (KeyCode.Escape) && !isGameOverOrNext) {
			PauseGame ();
		}

    }

	public void AddSunflower(int value) {
		sunflower += value;
		txtSunflower.text = sunflower.ToString ();
		ItemHelp ();
	}

	public void MinusSunflower(int scoreBuy) {
		sunflower -= scoreBuy;
		txtSunflower.text = sunflower.ToString ();
		ItemHelp ();
	}

	public void IncreaseLevel() {
		levelCurrent++;
		PlayerPrefs.SetInt ("Level",levelCurrent);
	}

	public int GetLevel() {
		return levelCurrent;
	}

	private void ItemHelp() {
		// Cached on first use; it is the same array PnChooseFruit fills, so changes made there are
		// seen here.
		if (pnFruitSpawns == null) {
			pnFruitSpawns = pnChooseFruit.GetFruitSpawn ();
		}

		for (int i = 0; i < pnChooseFruit.GetNumFruitOpen (); i++) {
			DragHelp dragHelp = pnFruitSpawns [i].GetComponent<DragHelp>();
            // An affordable card is enabled again only when its countdown is not running; a card
            // costing more than the current count is always disabled.
            if (sunflower >= dragHelp.scoreBuy) {
                if (!dragHelp.isTimeCountDown) {
                    dragHelp.CanTouch(true);
                }
            } else {
                dragHelp.CanTouch(false);
            }
		}
	}

	public void FinishGame() {
        powerManager.IncreaseCoin();
		isGameOverOrNext = true;
		Time.timeScale = 0;

		pnNextLevel.SetActive (true);
		pnFade.SetActive (true);
		pnNextLevel.GetComponent<Animator> ().Play ("In");
		pnFade.GetComponent<Animator> ().Play ("In");

		// Uses the level just finished, before any increment: finishing the second level
		// (levelCurrent 1) unlocks Stone.
		OpenFruit (levelCurrent);

        // Ad failures are swallowed, so the win panel, already shown, stays up.
        try {
            MyAdvertisement.ShowFullNormal();
        }catch { }
        
	}

	public void GameOver() {
        try {
            MyAdvertisement.ShowFullNormal();
        }catch{ }
        isGameOverOrNext = true;
		Time.timeScale = 0;
		pnGamOver.SetActive (true);
		pnFade.SetActive (true);
		pnGamOver.GetComponent<Animator> ().Play ("In");
		pnFade.GetComponent<Animator> ().Play ("In");
	}

	public void PauseGame() {
		if (managerMusic.GetSound ()) {
			audioClick.Play ();
		}
		Time.timeScale = 0;
		pnPause.SetActive (true);
		pnFade.SetActive (true);
		pnPause.GetComponent<Animator> ().Play ("In");
		pnFade.GetComponent<Animator> ().Play ("In");
	}

	/// <summary>
	/// Keys must match the names of PnChooseFruit's start panels, whose Awake unlocks a card when
	/// its key is nonzero. Level 10 clears Stone, and level 11 sets it again along with "Shoot
	/// Sky".
	/// </summary>
	private void OpenFruit(int levelPast) {
		switch (levelPast) {
		case 1:
			PlayerPrefs.SetInt ("Stone",1);
			break;
		case 3:
			PlayerPrefs.SetInt ("TwoShooter",1);
			break;
		case 6:
			PlayerPrefs.SetInt ("FireShooter",1);
			break;
		case 8:
			PlayerPrefs.SetInt ("TwinSunflower",1);
			break;
		case 10:
			PlayerPrefs.SetInt ("Stone",0);
			break;
		case 11:
			PlayerPrefs.SetInt ("Shoot Sky",1);
			PlayerPrefs.SetInt ("Stone",1);
			break;
		case 13:
			PlayerPrefs.SetInt ("PotatoMine",1);
			break;
		case 15:
			PlayerPrefs.SetInt ("ThreeShooter",1);
			break;
		case 17:
			PlayerPrefs.SetInt ("Boom",1);
			break;
		case 20:
			PlayerPrefs.SetInt ("Gun",1);
			break;
		case 22:
			PlayerPrefs.SetInt ("KernelPult",1);
			break;
		case 24:
			PlayerPrefs.SetInt ("Lightning",1);
			break;
		case 26:
			PlayerPrefs.SetInt ("BoomAround",1);
			break;
		}
	}
}
