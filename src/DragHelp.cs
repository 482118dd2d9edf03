/*
 * Lets the player drag a new helper from this UI button onto a grid slot. OnBeginDrag spawns the
 * helper only while CanvasController allows more drags, OnDrag follows the pointer and marks the
 * slot under it Correct or Error, and OnEndDrag either places the helper or sends it back to the
 * button to be destroyed. A placement records the helper in the static markSlot, charges scoreBuy
 * sunflowers, uses up one allowed drag and locks the button for timeDrag seconds. DragShovel and
 * the helpers remove markSlot entries too.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class DragHelp : MonoBehaviour ,IBeginDragHandler, IDragHandler, IEndDragHandler {

	private Transform tranDragFruit;
	public GameObject preHepl;
	private GameObject help;
	private Transform tranHelp;
	public int scoreBuy;

	[Range(5, 20)]
	public int timeDrag;
	private CanvasController canvasController;
	public bool isTimeCountDown;
	private float timeStartCountDown;
	public GameObject pnCountDown;
	public GameObject pnCanDrag;
	private Image imageCountDown;
	private Image imageCanDrag;
	private CanvasGroup canvasGroup;
	//paint help
	public Transform _Dynamic;

	/// <summary>
	/// Occupied slots, keyed by row + col * SlotManager.NUMB_ROW and mapping to the placed helper;
	/// Start creates it anew.
	/// </summary>
	public static IDictionary<int, GameObject>  markSlot;
	/// <summary>
	/// Flags for columns 7 and up, indexed by row + (col - 7) * NUMB_ROW; a true flag makes that
	/// slot refuse a helper.
	/// </summary>
	public static bool[] slotHavePetard;
	/// <summary>
	/// A dropped helper and its hit-ground effect sit 0.4 units below the slot's centre.
	/// </summary>
	private readonly Vector3 POS_MINUS_DRAG = new Vector3(0, 0.4f, 0);
	private ShowPosition showPosition;
	private SlotManager slotManager;
	private  int orderLayout;
	private readonly string NAME_LAYOUT = "Play";
	//paint help
	private Assets.Play.Scripts.FunctionSorder functionSorder;

	//music
	private ManagerMusic managerMusic;
	private AudioSource[] audioDragDrop;


	//can drag start when strart ==> i use this variable dont drag witch time delay
	public bool canDragStart;

	//for opti
	private int numHelpCanDrag;
	private int rowHelp; 
	private int colHelp;
	private int indexHelp;
	private bool havePetard;

	void Start () {
		managerMusic = new ManagerMusic();
		
		GameObject goManagerDrag = GameObject.FindGameObjectWithTag("DragDrop");
		audioDragDrop = goManagerDrag.GetComponents<AudioSource>();
		functionSorder = new Assets.Play.Scripts.FunctionSorder();
		tranDragFruit = this.gameObject.transform;
		canvasController = GameObject.FindGameObjectWithTag("CanvasController").GetComponent<CanvasController>();
		GameObject go = GameObject.FindGameObjectWithTag("Manager");
		showPosition = go.GetComponent<ShowPosition>();
		slotManager = go.GetComponent<SlotManager>();
		pnCanDrag.SetActive(true);

		imageCountDown = pnCountDown.GetComponent<Image>();
		imageCanDrag = pnCanDrag.GetComponent<Image>();

		canvasGroup = this.gameObject.GetComponent<CanvasGroup>();

		markSlot = new Dictionary<int, GameObject>();
		slotHavePetard = new bool[10];

		//kiem tra xem diem so de check xem co the drag dr click vao cai helper
		if (canvasController.sunflower >= scoreBuy) {
			CanTouch(true);
		} else {
			CanTouch(false);
		}

		// With canDragStart false, the button begins locked on the same cooldown that follows a
		// placement.
		if (!canDragStart) {
			StartCoroutine(this.TimeContinueDrap());
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		numHelpCanDrag = canvasController.GetNumCanDrag();
		// The count read here gates OnDrag and OnEndDrag too, so a drag begun at zero moves and
		// places nothing.
		if (numHelpCanDrag != 0) {
			help = Instantiate(preHepl);
			help.transform.parent = this._Dynamic;
			tranHelp   = help.transform;

			//sound
			if (managerMusic.GetSound()) {
				audioDragDrop[0].Play();
			}
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (numHelpCanDrag != 0) {
			//cehck co dung slot
			Collider2D coll = Physics2D.OverlapPoint(tranHelp.position,  1 << LayerMask.NameToLayer("Slot"));
			
			if (coll)
			{
				string _name = coll.gameObject.name;	
				showPosition.DeleteShow();
				// Slot names hold the row digit at index 1 and the column digit at index 2; row 3,
				// col 8 gives index 3 + 8 * NUMB_ROW.
				rowHelp = (int)char.GetNumericValue(_name[1]);
				colHelp = (int)char.GetNumericValue(_name[2]);
				indexHelp = rowHelp + colHelp * SlotManager.NUMB_ROW;

				havePetard = false;
				// Column 7 reads flag row, column 8 reads flag row + NUMB_ROW.
				if (colHelp >= 7) {
					havePetard = slotHavePetard[rowHelp + (colHelp - 7) * SlotManager.NUMB_ROW];
				}
				if (!markSlot.ContainsKey(indexHelp) & !havePetard) {
					showPosition.ShowPos(rowHelp,colHelp, TypeShow.Correct);
				} else {
					showPosition.ShowPos(rowHelp,colHelp, TypeShow.Error);
				}
			} else {
				
				showPosition.DeleteShow();
			}

			//thay doi vi tri luon
			tranHelp.position = (Vector2)Camera.main.ScreenToWorldPoint(eventData.position);	
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (numHelpCanDrag != 0) {
			Collider2D coll = Physics2D.OverlapPoint(tranHelp.position ,1 << LayerMask.NameToLayer("Slot"));
			
			if (coll )
			{
				string _name = coll.gameObject.name;	
				rowHelp = (int)char.GetNumericValue(_name[1]);
				colHelp = (int)char.GetNumericValue(_name[2]);
				 indexHelp = rowHelp + colHelp * SlotManager.NUMB_ROW;
				havePetard = false;
				if (colHelp >= 7) {
					havePetard = slotHavePetard[rowHelp + (colHelp - 7) * SlotManager.NUMB_ROW];
				}
				if (!markSlot.ContainsKey(indexHelp) && !havePetard) {
					if (managerMusic.GetSound()) {
						audioDragDrop[1].Play();
					}
					markSlot.Add(indexHelp,help);
					// The helper's root colliders are enabled here, at placement.
					Collider2D[] colls = help.GetComponents<Collider2D>();
					for (int i = 0; i < colls.Length; i++) {
						colls[i].enabled = true;
					}
					// Each row down adds 30 so lower rows draw in front, and each column right
					// subtracts 2; row 2, col 3 gives 3 * 30 - 14 - 6 = 70.
					orderLayout = (rowHelp + 1 ) * 30 - 14 - colHelp *2;
					GeneralHelp gHelp = help.GetComponent<GeneralHelp>();
					// Colliders are switched on first, and row, col and order are set before
					// StartWhenHitGround, which a bomb uses to start its clock.
					gHelp.InitWhenHitGround(rowHelp, colHelp, orderLayout);

					//set sorting layer show animations on ground
					functionSorder.SetLayerForShowGO(help.transform, NAME_LAYOUT, orderLayout);



					Vector3 posSet = coll.transform.position - POS_MINUS_DRAG;
					tranHelp.position = posSet;
					StartCoroutine(this.TimeContinueDrap());

					// Sunflowers are charged only for a successful drop.
					canvasController.MinusSunflower(scoreBuy);

					//set show animation hit ground
					GameObject hitGround = slotManager.GetHitGround();
					hitGround.SetActive(true);
					hitGround.transform.position = posSet;

					//reduce
					canvasController.ChangeNumbCanDrag(-1);
				} else {
					if (managerMusic.GetSound()) {
						audioDragDrop[2].Play();
					}
					StartCoroutine(this.GoBack(tranHelp));
				}
				
			} 
			else 
			{
				StartCoroutine(this.GoBack(tranHelp));
			}
			showPosition.DeleteShow();
		}
		
	}

	private IEnumerator GoBack(Transform  tranHelpGoBack)
	{
		while (true) {
			// Each step moves 5 * deltaTime of the remaining way toward the button, and the helper
			// is destroyed once within 5 world units.
			tranHelpGoBack.position = Vector3.Lerp(tranHelpGoBack.position, this.tranDragFruit.position, Time.deltaTime * 5);
			if (Vector3.Distance(tranHelpGoBack.position, tranDragFruit.position) < 5) {
				break;
			}
			yield return  new WaitForSeconds(0.001f);
		}

		Destroy(tranHelpGoBack.gameObject);  
	}

	private IEnumerator TimeContinueDrap()
	{

		timeStartCountDown = Time.time;
		imageCountDown.fillAmount = 1;
		isTimeCountDown = true;
		CanTouch( false);
		while( true )
		{
			yield return  new WaitForSeconds(0.1f);
			// fill is the seconds left; with timeDrag 10 and 4 s elapsed, fillAmount becomes 6 /
			// 10 = 0.6.
			float fill = timeDrag - Time.time + timeStartCountDown;
			if (fill  > 0)
			{
				imageCountDown.fillAmount = fill / timeDrag;
			}
			else 
			{
				break;
			}   
		}
		isTimeCountDown = false;

		//check dieu kien cua diem so xem de thi isTouch = true; 
		if (canvasController.sunflower >= scoreBuy) {
			CanTouch(true);
		}
	}

	public void CanTouch(bool value)
	{
		// blocksRaycasts decides whether the button gets pointer events, and the pnCanDrag image
		// shows as a cover while it is locked.
		this.canvasGroup.blocksRaycasts = value;
		imageCanDrag.enabled = !value;
	}
}
