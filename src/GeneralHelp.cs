/*
 * Base for helpers placed on the grid, holding their slot, sorting order and cached managers. Init
 * caches the scene managers, and DragHelp calls InitWhenHitGround at placement, which stores row,
 * col and order, sets startShoot and hands over to the subclass's StartWhenHitGround. A helper can
 * leave the grid through the subclass's SetTimeEat, through BeSqueeze, or through BeExplosion and
 * Falling; these give one allowed drag back and remove the helper's markSlot entry. FireBurn
 * drives SetTimeEat from a timer while a burning zombie lives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class GeneralHelp : MonoBehaviour {

	[SerializeField]
	protected int row;

	[SerializeField]
	protected int col;

	protected  int orderLayout;

	protected float timeEatCurrent;

	public bool startShoot;


	protected	Animator animHelpShooter;

	public TypeHelp typeHelp;

	public Transform[] tranStartShoot;

	protected GameObject manager;
	protected  SlotManager slotManager;
	
	protected  ManagerBullet managerBullet;
	
	protected CanvasController canvasController;


	//music:
	protected ManagerMusic managerMusic;

	protected IList<GameObject> body;
	public Transform tranPosBurn;

	protected GameObject fireBurn;
	private GeneralZombie zombieBurnFire;
	private IEnumerator countDownFire;

	protected bool isLive;

	//check zombie
	protected RaycastHit2D[] rayZombie;


	//check zombie
	protected RaycastZombie raycastZombie;

	//lock shoot
	protected bool isShooting;

	//lock object on timeEat onThread
	protected Object objectLock = new Object();


	protected System.Object syncObj ;

	//check zombie is squeeze
	private float yStopFalling;

	/// <summary>
	/// Set when the helper has given its drag back, so Falling and the SetTimeEat overrides do not
	/// give it twice.
	/// </summary>
	protected bool isChangeNumberDrag;

	/// <summary>
	/// Subclasses such as FireShooter call this from Start; the managers, body list and isLive are
	/// unset until it runs.
	/// </summary>
	protected void Init()
	{
		//init music
		managerMusic  = new ManagerMusic();

		body = new List<GameObject>();
		animHelpShooter = this.gameObject.GetComponent<Animator>();
		manager = GameObject.FindGameObjectWithTag("Manager");
		slotManager = manager.GetComponent<SlotManager>();
		managerBullet = manager.GetComponent<ManagerBullet>();

		isLive = true;

		raycastZombie = new RaycastZombie();

		syncObj = new System.Object();

		canvasController = GameObject.FindGameObjectWithTag("CanvasController").GetComponent<CanvasController>();
	}


	public int GetRow()
	{
		return row;
	}
	
	public int GetCol()
	{
		return col;
	}



	public abstract void Shoot();
	public abstract void StartWhenHitGround();
	public abstract void SetTimeEat(float dentaTime);

	public void InitWhenHitGround(int _row, int _col , int _orderLayout)
	{
		this.row = _row;
		this.col = _col;
		this.orderLayout = _orderLayout;
		this.startShoot = true;
		StartWhenHitGround();
	}

	/// <summary>
	/// The coroutine is kept so CountDownTime can stop itself once the burning zombie is dead.
	/// </summary>
	public void FireBurn(GameObject _fireBurn, GeneralZombie _zombieBurnFire)
	{
		this.fireBurn = _fireBurn;
		this.zombieBurnFire = _zombieBurnFire;
			
		this.fireBurn.transform.position  = tranPosBurn.position;
		//set countdown and when zombie die is stopCoroutine
		countDownFire = this.CountDownTime();
		StartCoroutine(countDownFire);
	}

	/// <summary>
	/// Every 0.3 s, passes the time since the previous pass to SetTimeEat, as the eating zombies do.
	/// </summary>
	private IEnumerator CountDownTime()
	{
		float time = Time.time;
		while (true) {
			yield return new WaitForSeconds(0.3f);
			// Passes the seconds since the last pass, about 0.3, so the override's total grows in
			// real time.
			SetTimeEat(Time.time - time);
			time = Time.time;

			//lost when zombie isdie or time count down
			if (!zombieBurnFire.IsLive()) {
				Destroy(fireBurn);
				StopCoroutine(countDownFire);
			}
		}
	}


	/// <summary>
	/// This run when zombie bite pumkin and pumkin is destroy
	/// </summary>
	/// <returns>The squeeze.</returns>
	public void BeSqueeze()
	{
		// The helper is flattened to 15% height, stops shooting, frees its slot at once and is
		// destroyed after 1 second.
		transform.localScale = new Vector3(1, 0.15f, 1);
		startShoot = false;
		canvasController.ChangeNumbCanDrag(1);
		DragHelp.markSlot.Remove(row + col * SlotManager.NUMB_ROW);

		Destroy(this.gameObject, 1);
	}

	public void BeExplosion()
	{
		//checkChild
		RecursiveExplosion(this.gameObject.transform);

		// Detached parts fall on their own and outlive the helper's root.
		for (int i = 0; i < body.Count; i++) {
			body[i].transform.parent = null;
			StartCoroutine(this.Falling(body[i]));
		}
	}

	//add collier 2d an xuong
	private IEnumerator Falling(GameObject partBody)
	{
		Rigidbody2D rigidGO_Falling = partBody.AddComponent<Rigidbody2D>();
		rigidGO_Falling.gravityScale = 0.5f;
		// widthPart is half the sprite's height; a part stops once its centre is that close above
		// yStopFalling, checked every 0.1 s, under half gravity.
		float widthPart = partBody.GetComponent<SpriteRenderer>().bounds.size.y / 2;
		while (true) {
			if (partBody.transform.position.y < yStopFalling + widthPart) {
				rigidGO_Falling.isKinematic = true;
				rigidGO_Falling.velocity = Vector2.zero;
				break;
			} 
			yield return new WaitForSeconds(0.1f);
		}


		//reduce
		if (!isChangeNumberDrag) {
			isChangeNumberDrag = true;
			canvasController.ChangeNumbCanDrag(1);
			DragHelp.markSlot.Remove(row + col * SlotManager.NUMB_ROW);
		}
		yield return new WaitForSeconds(1.5f);

		for (int i = 0; i < body.Count; i++) {
			Destroy(body[i]);
		}
		
		Destroy(this.gameObject);
	}
	

	//check child
	protected void RecursiveExplosion(Transform tranCheck)
	{
		// Only leaf transforms with a SpriteRenderer are blackened and collected; a leaf tagged
		// StopFalling sets the floor yStopFalling, which stays 0 if none is tagged.
		if (tranCheck.childCount == 0) {
			SpriteRenderer sp = tranCheck.gameObject.GetComponent<SpriteRenderer>();
			if(sp != null)
			{
				sp.color = new Color(0, 0, 0, 1);
				body.Add(tranCheck.gameObject);
				if (tranCheck.gameObject.tag == "StopFalling") {
					yStopFalling = tranCheck.position.y;
				}
			}
			return;
		}

		for (int i = 0; i < tranCheck.childCount; i++ ) {
			RecursiveExplosion(tranCheck.GetChild(i));
		}
	}

	/// <summary>
	/// Clears isShooting 2 seconds after it is started.
	/// </summary>
	public IEnumerator CanShootAgain()
	{
		yield return new WaitForSeconds(2);
		isShooting = false;
	}
}
