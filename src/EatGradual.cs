/*
 * Stops the zombie and starts its eat animation. Every 0.1 s it passes the helper's SetTimeEat the
 * time since the previous tick. Once the helper is gone, the zombie walks again and the coroutine
 * ends.
 */
using UnityEngine;
using System.Collections;

public class EatGradual : MonoBehaviour , IWayZombieEat {

	private Animator animZombie;
	private GeneralZombie generalZombie ;

	private IEnumerator enumCounDownTime;

	void Start()
	{
		animZombie = gameObject.GetComponent<Animator>();
		generalZombie = gameObject.GetComponent<GeneralZombie>();
	}

	public void Eat(GameObject helper)
	{
		generalZombie.SetGoZombie(false);
		animZombie.SetBool("eat", true);
		enumCounDownTime = this.CountDownTime(helper.GetComponent<GeneralHelp>());
		this.StartCoroutine(enumCounDownTime);
	}
	private IEnumerator CountDownTime(GeneralHelp generalHelp)
	{
		float time = Time.time ;
		while(true)
		{
			yield return new WaitForSeconds(0.1f);
			if( generalHelp != null )
			{
				generalHelp.SetTimeEat(Time.time - time );
			}else
			{
				animZombie.SetBool("eat", false);
				generalZombie.SetGoZombie(true);
				StopCoroutine(enumCounDownTime);
				break;
			}
			// The timestamp is reset after each tick, so SetTimeEat gets the length of each
			// interval (about 0.1 s) and not the running total.
			time = Time.time ;
		}
	}
}
