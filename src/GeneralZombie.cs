using UnityEngine;
using Assets.Play.Scripts;

/// <summary>
/// script cha cua zombie
/// </summary>
public abstract class GeneralZombie : MonoBehaviour {

	protected float speed; // toc do zombie khi di
	protected bool canGo;//chan zombie khi ac
	protected Rigidbody2D rigidZombie; // rigi body zombie
	protected object syncObj; // su dung de lock code
	protected int lifeCurrent;// mau hien tai cua zombie
	/// <summary>
	/// Only col starts at -1, meaning no slot touched yet; row starts at 0 until SetRow is called.
	/// </summary>
	protected int row, col = -1;// hang cot cua slot ma zombie dang dung
	public GameObject root;// cac thanh phan khi lam zombie dang dung laf con cua root
	protected SlotManager slotManager;
	protected ManagerZombie managerZombie;
	private bool isLive;// trang thai song cua zombie


	/// <summary>
	/// The scene needs an object tagged "Manager" holding SlotManager and ManagerZombie, or the
	/// lookups below fail.
	/// </summary>
	private void Start()
	{
		syncObj = new object();
		isLive = true;
		
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		slotManager = manager.GetComponent<SlotManager>();
		managerZombie = manager.GetComponent<ManagerZombie>();
		wayZombieDie = this.gameObject.GetComponent<IWayZombieDie>();
		canGo = true;

	}

	void Update () 
	{
		if (modeZombie == ModeZombie.Play)
		{
			if (canGo)
			{
				// rigidZombie exists only after SetModeZombie with a mode other than Init, so Play
				// must be set through that method.
				rigidZombie.velocity = new Vector2(speed, 0);
			}
			else
			{
				rigidZombie.velocity = Vector2.zero;
			}
		}
	}

	private bool colliderButNotReadly;
	/// <summary>
	/// khi cham co 2 doi tuong chinh trai hoac phai
	/// trai la zombie 
	/// phai la helper nen phia zobie cham con helper la slot
	/// </summary>
	/// <param name="coll"></param>
	private void OnTriggerEnter2D(Collider2D coll)
	{
		string tagOther = coll.gameObject.tag; 
		if (tagOther == "Fruit")
		{
			GeneralHelp help = coll.gameObject.GetComponent<GeneralHelp>();
			if (help.GetRow() == row)
			{
				//	Xu ly an cua cac zomebe vs cac help
				if (help.startShoot)
				{
					// Eats only when the defender is to the left, ahead of a zombie walking left;
					// a defender not yet shooting is noted for OnTriggerStay2D.
					if (coll.transform.position.x < transform.position.x)
					{
						this.gameObject.GetComponent<IWayZombieEat>().Eat(coll.gameObject);
						colliderButNotReadly = false;
					}
				}
				else
				{
					colliderButNotReadly = true;
				}			
			}
		}
		if (tagOther == "Slot")
		{
			ColliderWithSlot(coll.gameObject);
		}
	}

	/// <summary>
	/// kiem tra zombie cham helper thi cho an
	/// nhung cham fruil thi 0.3 se an
	/// </summary>
	/// <param name="coll"></param>
	void OnTriggerStay2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Fruit")
		{
			GeneralHelp help = coll.gameObject.GetComponent<GeneralHelp>();
			if (colliderButNotReadly)
			{
				if (help.startShoot && help.GetRow() == row)
				{
					// Needs the defender to sit more than 0.3 units to the left of the zombie,
					// ahead of it, before eating.
					if (coll.transform.position.x + 0.3f < transform.position.x)
					{
						colliderButNotReadly = false;
						this.gameObject.GetComponent<IWayZombieEat>().Eat(coll.gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// 1 zombie doc lap se check slot
	/// </summary>
	/// <param name="goColl"></param>
	protected void ColliderWithSlot(GameObject goColl)
	{
		string nameSlot = goColl.name;
		// Slot names must carry the row digit at index 1 and the column digit at index 2, for
		// example "S24" for row 2, column 4.
		int row = (int)char.GetNumericValue(nameSlot[1]);
		int col = (int)char.GetNumericValue(nameSlot[2]);

		if (col != this.col)
		{
			// Slots in other lanes are ignored, so col follows only this zombie's own row.
			if (row == this.row)
			{
				this.col = col;
			}
		}
	}

	/// <summary>
	/// check trang thai song cua zombie
	/// </summary>
	/// <returns></returns>
	public bool IsLive()
	{
		return this.isLive;
	}

	public void BulletFinal()
	{
		this.GetComponent<AudioSource>().Play();
		// Child index 1 must exist, or GetChild throws.
		if (this.transform.GetChild(1).GetComponent<SpriteRenderer>() != null)
			Destroy(this.transform.GetChild(1).gameObject);

		wayZombieDie.Die();
		managerZombie.RemoveZombie(gameObject);

		// Colliders are removed and the object is destroyed after 6 seconds, giving the
		// break-apart and fade time to play.
		isLive = false;
		BoxCollider2D[] boxs = gameObject.GetComponents<BoxCollider2D>();
		for (int i = 0; i < boxs.Length; i++)
		{
			Destroy(boxs[i]);
		}
		Destroy(gameObject, 6);
	}

	/// <summary>
	/// set mode play
	/// </summary>
	/// <param name="_modeZombie"></param>
	public void SetModeZombie(ModeZombie _modeZombie)
	{
		this.modeZombie = _modeZombie;
		if (_modeZombie == ModeZombie.Init) return;
		if (typeZombie == TypeZombie.ZombieDoctor1)
		{
			root.SetActive(false);
			effectSmog.gameObject.SetActive(true);
		}
		//Zombie td
		else if (typeZombie == TypeZombie.ZombiePetard)
		{
			// This type starts 2 units further right than its spawn point.
			transform.position += new Vector3(2, 0, 0);
		}
		// A new Rigidbody2D is added on each call with a non-Init mode, so calling it twice adds a
		// second body.
		rigidZombie = gameObject.AddComponent<Rigidbody2D>();
		rigidZombie.gravityScale = 0;
		if (effectSmog != null)
		{
			effectSmog.loop = true;
			effectSmog.Play();
		}
	}

	public void SetRow(int row)
	{
		this.row = row;
	}

	public int GetRow()
	{
		return this.row;
	}

	public int GetCol()
	{
		return this.col;
	}

	public GameObject GetBone()
	{
		return this.bone;
	}

	public void SetSpeedGo(float _speed)
	{
		this.speed = _speed;
	}

	public void SetGoZombie(bool _canGo)
	{
		this.canGo = _canGo;
		if (effectSmog != null)
		{
			//cho phep chay hieu ung
			if (canGo)
			{
				effectSmog.loop = true;
				effectSmog.Play();
			}
			//xoa hieu ung
			else
			{
				// Turning off looping lets the current smoke cycle finish instead of cutting it
				// off.
				effectSmog.loop = false;
			}
		}
	}

	public GameObject bone; // conver score zombie
	public ModeZombie modeZombie; // trang thai zombie
	public TypeZombie typeZombie;//loai zombie
	protected IWayZombieDie wayZombieDie; // duong zombie khi die
	public ParticleSystem effectSmog; //hieu ung khoi
}
