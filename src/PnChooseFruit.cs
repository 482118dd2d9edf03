/*
 * Runs the plant-picking panel shown before a level. Unlocked plant cards in pnFruiStart are
 * picked into up to six slots in pnFruitFinish, and choosing a picked plant again takes it back
 * out. Each pick clones the card, flies the clone to the next free slot, shows a preview and
 * description, and records the start index against the slot index. Once every slot is full, LetsGo
 * plays the Out animation; CountDown then enables dragging on the clones, starts zombie and sun
 * spawning and hides the panel.
 */
using Assets.Play.Scripts;
using Assets.Play.Scripts.Canvas;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PnChooseFruit : MonoBehaviour {
	public Text txtUses;
	public static readonly Color COLOR_FADE_IN = new Color (0, 0, 0, 0.7f);
	public static readonly Color COLOR_FADE_OUT = new Color (1, 1, 1, 0);
	public Button btnLetPlay;
	public Text txtLetPlay;
	public Text txtCountDownStart;


    public bool isPlaying;
    public GameObject[] pnFruiStart;
	public GameObject[] pnFruitFinish;
	public GameObject[] fruitShow; //Contains all prefabs

	public GameObject goShown;
	private GameObject fruitSpawnShow;
    /// <summary>
    /// Clones in slot order; only the first numbTargetSpawn entries are current, and later ones are
    /// not cleared.
    /// </summary>
    private GameObject[] pnFruitSpawn;
	/// <summary>
	/// Maps a start card's index to the slot its clone sits in; kept in step with pnFruitSpawn.
	/// </summary>
	public IDictionary<int,int> dicOrderHelpTargetSpawn;
	private bool[] wasChose;
	private int numbTargetSpawn=0;

	private readonly string LAYER_SHOW = "Top";
	private readonly int ORDER_SHOW_GO = 30;

	public Transform tranDynamic;

	private IEnumerator coroutineHightLightText;

    private ManagerShowFruit managerShowFruit;
	private FunctionSorder functionSorder;

	private List<IEnumerator> ienumPanelGos;
    private bool isPanelGoing;

    public SeeZombie seeZombie;

    //Music
    [SerializeField]
    private AudioSource audioClick;
    private ManagerMusic managerMusic;

    /// <summary>
    /// Number of slots the player must fill; it starts at 2 for the two cards that are always open.
    /// </summary>
    private int numFruitOpen;
    public GameObject[] vehicles;

    public GameObject collGameOver;

    private void Awake() {
        numFruitOpen = 2;
		// Cards 0 and 1 are never locked; any other card stays locked while the PlayerPrefs key
		// named after its panel object is 0 or missing.
		for (int i = 2; i < (pnFruiStart.Length); i++) {
			if (PlayerPrefs.GetInt(pnFruiStart [i].name, 0)==0) {
				SetStateFruit (pnFruiStart [i]);
			} else {
                numFruitOpen++;
			}
		}
        // Only the first numFruitOpen slots are shown, at most six, so pnFruitFinish needs at
        // least six entries.
        for (int i = 0; i < 6; i++) {
            if(i < numFruitOpen) {
                pnFruitFinish[i].SetActive(true);
            }            
        }
    }
    private void Start ()
    {
        pnFruitSpawn = new GameObject[pnFruiStart.Length];
        numbTargetSpawn = 0;
        wasChose = new bool[pnFruiStart.Length];
        dicOrderHelpTargetSpawn = new Dictionary<int, int>();
	    functionSorder = new FunctionSorder();
	    ienumPanelGos = new List<IEnumerator> ();

	    managerMusic = new ManagerMusic ();
	}

	/// <summary>
	/// Locks a card: hides its child tagged Numb, shows the Lock child, darkens the Fade child and
	/// stops the card taking clicks.
	/// </summary>
	public void SetStateFruit(GameObject fruiStart) {
		foreach (Transform trans in fruiStart.transform) {
			if (trans.CompareTag ("Numb")) {
				trans.gameObject.SetActive (false);
			} else if (trans.CompareTag ("Lock")) {
				trans.gameObject.SetActive (true);
			} else if (trans.CompareTag ("Fade")) {
				trans.GetComponent<Image> ().color = COLOR_FADE_IN;
			}
		}
		fruiStart.GetComponent<Image> ().raycastTarget = false;
	}

	#region FRUIT CLICK
	public void Sunflower() {
		Chose (0);
	}

	public void OneShooter() {
        Chose (1);
	}

	public void Stone() {
		Chose (2);
	}

	public void FireShooter() {
		Chose (3);
	}

	public void PotatoMine() {
		Chose (4);
	}

	public void TwinSunflower() {
		Chose (5);
	}

	public void TwoShooter() {
        Chose (6);
	}

	public void InfiNut() {
		Chose (7);
	}

	public void ThreeShooter() {
        Chose (8);
	}

	public void KernelPult() {
		Chose (9);
	}

	public void Gun() {
		Chose (10);
	}

	public void Boom() {
        Chose (11);
	}

	public void ShootSky() {
		Chose (12);
	}

	public void BoomAround() {
        Chose (13);
	}
    #endregion

    /// <summary>
    /// A plant not yet picked goes to a slot; a picked one is taken back, but this is skipped while
    /// any clone is still flying to its slot.
    /// </summary>
    private void Chose(int order) {
        if (isPlaying) {
            return;
        }
        if(managerMusic.GetSound()) {
            audioClick.Play();
        }
        if (!wasChose[order]) {
            GoToTarget(order);
        }else{
            int orderInTarget = dicOrderHelpTargetSpawn[order];
            if (!isPanelGoing) {
                NotChooseHelp(order, orderInTarget);
            }
        }
    }

	private void NotChooseHelp(int orderHelpInPnStart,int orderHelpInPnTarget) {
		// With a slot free again, the Let's Play button stops taking clicks and its text pulse
		// stops.
		Image imgLetPlay = btnLetPlay.GetComponent<Image>();
		imgLetPlay.raycastTarget = false;
		txtLetPlay.color = Color.black;
		if (coroutineHightLightText != null) {
			StopCoroutine (coroutineHightLightText);
		}

		Destroy (pnFruitSpawn[orderHelpInPnTarget]);
		dicOrderHelpTargetSpawn.Remove (orderHelpInPnStart);

		//Draw pnFruitSpawn
		for (int i = orderHelpInPnTarget; i < numbTargetSpawn-1; i++) {
			pnFruitSpawn [i] = pnFruitSpawn [i + 1];
			RectTransform recSpawn = pnFruitSpawn [i].GetComponent<RectTransform> ();
			RectTransform recFinish = pnFruitFinish [i].GetComponent<RectTransform> ();
			recSpawn.sizeDelta = recFinish.sizeDelta;
			recSpawn.anchoredPosition = recFinish.anchoredPosition;
			recSpawn.anchorMin = recFinish.anchorMin;
			recSpawn.anchorMax = recFinish.anchorMax;
		}
		//Draw Dictionary 
		int orderNumb;
		// Slot numbers above the removed one drop by one, so C's entry goes from 2 to 1.
		for (int i = 0; i < pnFruiStart.Length; i++) {
			if (dicOrderHelpTargetSpawn.TryGetValue (i, out orderNumb)) {
				if (orderNumb > orderHelpInPnTarget) {
					dicOrderHelpTargetSpawn [i] = orderNumb - 1;
				}
			}
		}

		// Needs a child named "fade"; making it transparent and restoring raycasts lets the card
		// be picked again.
		Image fade = pnFruiStart [orderHelpInPnStart].transform.Find ("fade").GetComponent<Image> ();
		fade.color = COLOR_FADE_OUT;
		wasChose [orderHelpInPnStart] = false;
		pnFruiStart[orderHelpInPnStart].GetComponent<Image> ().raycastTarget = true;
		numbTargetSpawn--;
	}

	private void GoToTarget(int orderHelpStart) { 
        // More than six open cards still fill only six slots, matching the slots Awake shows.
        if (numFruitOpen >= 7) {
            numFruitOpen = 6;
        }
		// All slots are full, so further picks are ignored until one is taken back.
		if (numbTargetSpawn == numFruitOpen) {
			return;
		}

		// This pick fills the last slot, so Let's Play starts taking clicks and its text starts
		// pulsing.
		if (numbTargetSpawn == numFruitOpen-1) {
			Image imgLetPlay = btnLetPlay.GetComponent<Image>();
			imgLetPlay.raycastTarget = true;
			txtLetPlay.color = Color.white;
			coroutineHightLightText = this.HightLightText ();
			StartCoroutine (coroutineHightLightText);
		}

		// Only one preview exists at a time; each pick replaces the last, placed 0.4 units below
		// goShown.
		Destroy (fruitSpawnShow);
		fruitSpawnShow = Instantiate (fruitShow [orderHelpStart], goShown.transform.position-new Vector3(0,0.4f,0), Quaternion.identity);

	    TypeHelp typeHelp = fruitSpawnShow.GetComponent<GeneralHelp>().typeHelp;
	    Transform transHelp = fruitSpawnShow.transform;
        if (typeHelp == TypeHelp.ShootSky) {
            transHelp.position = new Vector2(transHelp.position.x, transHelp.position.y + 0.2f);
        } else if (typeHelp == TypeHelp.Gun) {
            transHelp.position = new Vector2 (transHelp.position.x - 0.2f, transHelp.position.y);
        }
        fruitSpawnShow.transform.parent = goShown.transform;
		functionSorder.SetLayerForShowGO (fruitSpawnShow.transform, LAYER_SHOW, ORDER_SHOW_GO);

		wasChose [orderHelpStart] = true;
		//Move
		GameObject target = pnFruitFinish [numbTargetSpawn];
		GameObject start = Instantiate (pnFruiStart [orderHelpStart], pnFruiStart [orderHelpStart].transform.position, Quaternion.identity);
		pnFruitSpawn [numbTargetSpawn] = start;
		dicOrderHelpTargetSpawn.Add (orderHelpStart, numbTargetSpawn);
		numbTargetSpawn++;

	    Image fadeIm = pnFruiStart[orderHelpStart].transform.Find("fade").GetComponent<Image>();
	    fadeIm.color = COLOR_FADE_IN;

		start.transform.SetParent (pnFruiStart [orderHelpStart].transform.parent, false);
		RectTransform recStart = start.GetComponent<RectTransform>();
		RectTransform recTarget = target.GetComponent<RectTransform> ();
		recStart.SetParent (recTarget.parent);
		recStart.sizeDelta = recTarget.sizeDelta;
		recStart.anchoredPosition = recTarget.anchoredPosition;
		recStart.anchorMin = recTarget.anchorMin;
		recStart.anchorMax = recTarget.anchorMax;
		// Size and anchors come from the slot, then the world position is reset to the card, so
		// PanelGo moves the clone from the card into the slot.
		recStart.position = pnFruiStart [orderHelpStart].transform.position;
        // Cleared by PanelGo when the last running move ends; while it is set, Chose will not take
        // plants back.
        isPanelGoing = true;
        IEnumerator ie = PanelGo (recStart, recTarget);
		ienumPanelGos.Add (ie);
		StartCoroutine (ie);

		pnFruiStart[orderHelpStart].GetComponent<Image> ().raycastTarget = false;
		txtUses.text = InforItemHelp.usesHelp [orderHelpStart];
	}

	private IEnumerator PanelGo(RectTransform recStart,RectTransform recTarget) {
		// This runs at once inside StartCoroutine, just after this coroutine was added last.
		IEnumerator ienumPanelGo = ienumPanelGos [ienumPanelGos.Count - 1];
		// Each frame covers Time.deltaTime * 4 of the remaining distance, about 6.7% at 60 frames
		// per second, so the clone slows near the slot and snaps once within 0.05 units.
		while (Vector3.Distance (recStart.position, recTarget.position) > 0.05f) {
			recStart.position = Vector3.Lerp (recStart.position, recTarget.position, Time.deltaTime * 4f);
			yield return 0;
		}
		recStart.position = recTarget.position;
		// A panel that starts closer ends first, so each coroutine removes its own entry.
		if (ienumPanelGos.Count == 1) {
            isPanelGoing = false;
		}
		ienumPanelGos.Remove (ienumPanelGo);
		StopCoroutine (ienumPanelGo);
	}

	private IEnumerator HightLightText() {
		// Scale rises by 0.03 from 1 until it reaches about 1.27, then falls back to 1; each wait
		// lasts at least one frame, and the loop runs until stopped or this object is disabled.
		float targetScale = 1.27f;
		float scaleCurrent = 1f;
		bool isScaleBig = true;
		RectTransform tranTxtLetPlay = txtLetPlay.GetComponent<RectTransform> ();
		while (true) {
			if (isScaleBig) {
				scaleCurrent += 0.03f;
				if (scaleCurrent >= targetScale) {
					isScaleBig = false;
				}
			} else {
				scaleCurrent -= 0.03f;
				if (scaleCurrent <= 1) {
					isScaleBig = true;
				}
			}
			tranTxtLetPlay.localScale = new Vector2 (scaleCurrent, scaleCurrent);
			yield return new WaitForSeconds (0.01f);
		}
	}

	public void LetsGo() {
        if (managerMusic.GetSound()) {
            audioClick.Play();
        }
		// Works only with every slot filled; isPlaying then makes Chose ignore further clicks.
		if (numbTargetSpawn == numFruitOpen) {
            isPlaying = true;
            gameObject.GetComponent<Animator> ().Play ("Out");
			btnLetPlay.gameObject.SetActive (false);
		}
	}

    public void AnimOut() {
        StartCoroutine(seeZombie.GoBack());
    }

    private void EnableDrawHelp() {
		for (int i = 0; i < numbTargetSpawn; i++) {
			pnFruitSpawn [i].GetComponent<DragHelp> ().enabled = true;
		}
	}

    public GameObject[] GetFruitSpawn() {
		return pnFruitSpawn;
	}

	public int GetNumFruitOpen() {
        return numFruitOpen;
	}

	/// <summary>
	/// Shows 3, 2, 1 and "Start..." for 0.8 seconds each, 3.2 seconds in all, before play begins.
	/// </summary>
	public IEnumerator CountDown() {
		txtCountDownStart.gameObject.SetActive (true);
		txtCountDownStart.text = "3";
		yield return new WaitForSeconds (0.8f);
		txtCountDownStart.text = "2";
		yield return new WaitForSeconds (0.8f);
		txtCountDownStart.text = "1";
		yield return new WaitForSeconds (0.8f);
		txtCountDownStart.text = "Start...";
		yield return new WaitForSeconds (0.8f);
		txtCountDownStart.gameObject.SetActive (false);
		EnableDrawHelp ();
		// Needs an object tagged "Manager" carrying ManagerZombie and ComputerSpawnStar.
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
		manager.GetComponent<ManagerZombie>().StartSpawnZombie();
		manager.GetComponent<ComputerSpawnStar>().StartSpawnSun();

        collGameOver.SetActive(true);
        for (int i = 0; i < vehicles.Length; i++) {
            vehicles[i].SetActive(true);
        }
        // Disabling this object also stops the text pulse coroutine if it is still running.
        gameObject.SetActive (false);
	}
}
