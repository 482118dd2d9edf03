/*
 * Picks how the zombie eats from the helper's type: against a Stone it flies 2 units left along an
 * arc, and against any other helper it stops and drains the helper every 0.1 s until the helper is
 * gone, then walks again. enumMoveOverhead is non-null only while a flight runs, so more Stone
 * contacts during a flight start no second one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// an o tren cao
/// </summary>
public class EatByFlyOverhead : MonoBehaviour, IWayZombieEat {

	private Transform tranZombie;
	private Animator animZombie;

	private GeneralZombie generalZombie;
	private IEnumerator enumCounDownTime;
	private IEnumerator enumMoveOverhead;

	public GameObject effectFire;

	void Start () 
	{
		tranZombie = this.gameObject.GetComponent<Transform>();
		animZombie = this.gameObject.GetComponent<Animator>();
		generalZombie = this.gameObject.GetComponent<GeneralZombie>();
	}


	/// <summary>
	/// event khi an active ben animation
	/// </summary>
	/// <param name="helper"></param>
	public void Eat(GameObject helper)
	{
		GeneralHelp genHelper = helper.GetComponent<GeneralHelp>();
		if (genHelper.typeHelp == TypeHelp.Stone)
		{
			if (enumMoveOverhead == null)
			{
				// A flight starts only when the stone lies to the left of the zombie; otherwise
				// this contact does nothing.
				if (tranZombie.position.x > helper.transform.position.x)
				{
					enumMoveOverhead = MoveToPosition(transform.position, transform.position - new Vector3(2, 0, 0));
					StartCoroutine(enumMoveOverhead);
				}
			}
		}
		else
		{
			generalZombie.SetGoZombie(false);
			animZombie.SetBool("eat", true);
			enumCounDownTime = CountDownTime(helper.GetComponent<GeneralHelp>());
			StartCoroutine(enumCounDownTime);
		}
	}

	private IEnumerator MoveToPosition(Vector3 positionStart, Vector3 positionEnd)
	{
        animZombie.SetBool("fly", true);
        effectFire.SetActive(true);
		float timeStamp = Time.time;
		while (Time.time < timeStamp + ConstanGame.TIME_TO_TRAVEL_OVERHEAD)
		{
			// Progress t runs from 0 to 1 over TIME_TO_TRAVEL_OVERHEAD, and sin(t·π) adds an arc
			// that peaks mid-flight: at t = 0.5, with bending (0, 1, 0), y rises by 1·1·1.2 = 1.2
			// units while x and z get no offset.
			Vector3 currentPos = Vector3.Lerp(positionStart, positionEnd, (Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_OVERHEAD);
            // Add a little smooth bending
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_OVERHEAD) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_OVERHEAD) * Mathf.PI) * 1.2f;
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_OVERHEAD) * Mathf.PI);
            transform.position = currentPos;
			yield return null;
		}
        animZombie.SetBool("fly", false);
        effectFire.SetActive(false);
		// Cleared so that a later Stone contact can start a new flight.
		enumMoveOverhead = null;
	}

	Vector3 bending = new Vector3(0, 1, 0); // do cong vong ra

	/// <summary>
	/// delay thoi gian
	/// </summary>
	/// <param name="generalHelp"></param>
	/// <returns></returns>
	private IEnumerator CountDownTime(GeneralHelp generalHelp)
	{
		float time = Time.time;
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			if (generalHelp != null)
			{
				// Passes the time since the previous tick, about 0.1 s, not the total time spent
				// eating.
				generalHelp.SetTimeEat(Time.time - time);
			}
			else
			{
				animZombie.SetBool("eat", false);
				generalZombie.SetGoZombie(true);
				StopCoroutine(enumCounDownTime);
				break;
			}
			time = Time.time;
		}
	}
}
