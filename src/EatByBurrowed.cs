using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// an nuc
/// </summary>
public class EatByBurrowed : MonoBehaviour, IWayZombieEat {
	private Animator animZombie;
	private GeneralZombie generalZombie;
	private IEnumerator enumCounDownTime;
	private bool isOnGround;

	public GameObject effectBump; //hieu ung bui khi bung
	public GameObject effectAppear;
	public GameObject root;

	protected IList<SpriteRenderer> body; // chua cac spirtrender the body
	public Material materialHidePlayer; // hat material
	private Material materialDefault; // mat 

	public GameObject door;// cua trui dat

	// setting da thuc
	private readonly float TIME_TO_TRAVEL = 1.3f; // thoi gian bung zombie len  
	Vector3 bending = new Vector3(0, 1, 0); // do cong vong ra

	void Start () 
	{
		animZombie = this.gameObject.GetComponent<Animator>();
		generalZombie = this.gameObject.GetComponent<GeneralZombie>();

		body = new List<SpriteRenderer>();
	}
	void Update()
	{
		// While underground it casts a 0.5-unit ray left from 1 unit up, and surfaces at the first
		// shooting defender.
		if (generalZombie.modeZombie == ModeZombie.Play)
		{
			if (!isOnGround)
			{
				RaycastHit2D rayFruit = Physics2D.Raycast(transform.position + new Vector3(0, 1, 0), Vector2.left, 0.5f, 1 << LayerMask.NameToLayer("Fruit"));
				if (rayFruit.collider != null && rayFruit.collider.gameObject.GetComponent<GeneralHelp>().startShoot)
				{
					Eat(rayFruit.collider.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// event khi an active ben animation
	/// </summary>
	/// <param name="helper"></param>
	public void Eat(GameObject helper)
	{
		if (isOnGround)
		{
			generalZombie.SetGoZombie(false);
			animZombie.SetBool("eat", true);
			enumCounDownTime = CountDownTime(helper.GetComponent<GeneralHelp>());
			StartCoroutine(enumCounDownTime);
		}
		else
		{
			// The first Eat only surfaces the zombie; later Eat calls start the bite.
			isOnGround = true;
			generalZombie.SetSpeedGo(ConstanGame.VELOCITY_NOMAL);
			effectAppear.SetActive(true);
			root.SetActive(true);
			Vector3 endPos = root.transform.localPosition;
			// The body starts 4 units below its rest position and rises to it in TIME_TO_TRAVEL
			// seconds.
			Vector3 startPos = endPos + new Vector3(0, -4, 0);
			root.transform.localPosition += new Vector3(0, -4, 0);
			StartCoroutine(MoveToPosition(root.transform, startPos, endPos));
			RecursiveBody(root.transform);
			// Keeps the first sprite's material to put back later; this assumes every body part
			// shares it.
			materialDefault = body[0].material;
			SetMaterialBody(materialHidePlayer);
			door.SetActive(true);
		}
	}

	/// <summary>
	/// hieu ung di chuyen
	/// </summary>
	/// <param name="tranMove"></param>
	/// <param name="positionStart"></param>
	/// <param name="positionEnd"></param>
	/// <returns></returns>
	IEnumerator MoveToPosition(Transform tranMove, Vector3 positionStart, Vector3 positionEnd)
	{
		float timeStamp = Time.time;
		while (Time.time < timeStamp + TIME_TO_TRAVEL)
		{
			Vector3 currentPos = Vector3.Lerp(positionStart, positionEnd, (Time.time - timeStamp) / TIME_TO_TRAVEL);
            // Add a little smooth bending
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / TIME_TO_TRAVEL) * Mathf.PI) * 1.2f;
            tranMove.localPosition = currentPos;
			yield return null;
		}
		// xoa hieu ung
		effectBump.SetActive(false);
		//thay the material
		BoxCollider2D[] boxs = this.gameObject.GetComponents<BoxCollider2D>();
		for (int i = 0; i < boxs.Length; i++)
		{
			boxs[i].enabled = true;
		}

		SetMaterialBody(materialDefault);

		door.SetActive(false);
	}

	/// <summary>
	/// dem lui thox gian
	/// </summary>
	/// <param name="generalHelp"></param>
	/// <returns></returns>
	private IEnumerator CountDownTime(GeneralHelp generalHelp)
	{
		// Each tick passes only the time since the previous tick, about 0.1 seconds, not a running
		// total.
		float time = Time.time;
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			if (generalHelp != null)
			{
				generalHelp.SetTimeEat(Time.time - time);
			}
			else
			{
				// When the defender is gone, walking resumes and the bite loop ends.
				animZombie.SetBool("eat", false);
				generalZombie.SetGoZombie(true);
				StopCoroutine(enumCounDownTime);
				break;
			}
			time = Time.time;
		}
	}

	#region xu li body

	/// <summary>
	/// dem so luong cua to
	/// </summary>
	/// <param name="tranCheck"></param>
	protected void RecursiveBody(Transform tranCheck)
	{
		if (tranCheck.childCount == 0)
		{
			SpriteRenderer isHave = tranCheck.gameObject.GetComponent<SpriteRenderer>();
			if (isHave != null)
			{
				body.Add(isHave);
			}
			return;
		}
		for (int i = 0; i < tranCheck.childCount; i++)
		{
			//kiem tra dung 1 body co spine hay khong
			SpriteRenderer isSpine = tranCheck.GetChild(i).GetComponent<SpriteRenderer>();
			if (isSpine != null)
			{
				body.Add(isSpine);
			}
			RecursiveBody(tranCheck.GetChild(i));
		}
	}

	/// <summary>
	/// set hat mau vao body zombie
	/// </summary>
	/// <param name="materialPlayer"></param>
	private void SetMaterialBody(Material materialPlayer)
	{
		for (int i = 0; i < body.Count; i++)
		{
			body[i].material = materialPlayer;
		}
	}

	#endregion
}
