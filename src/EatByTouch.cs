/*
 * Stops the zombie and plays its eat animation against one helper. Eat stores that helper, and
 * TriggerCollider needs it. TriggerCollider sets the helper's eat time to 4 and shows a pooled
 * burn effect above the helper once. TriggerEndAttack restarts walking and releases the effect
 * only after the helper reference has become null.
 */
using UnityEngine;

public class EatByTouch : MonoBehaviour , IWayZombieEat
{
	private Animator animZombie;
	private GeneralZombie generalZombie ;

	public GameObject effectCollider;
	private GeneralHelp helperBeSqueeze;
	private PoolEffectManager poolEffectManager;
	private GameObject effectSpawn;


	void Start()
	{
		animZombie = gameObject.GetComponent<Animator>();
		generalZombie = gameObject.GetComponent<GeneralZombie>();
	}

	public void Eat(GameObject helper)
	{
		helperBeSqueeze = helper.GetComponent<GeneralHelp>();
		generalZombie.SetGoZombie( false );
		animZombie.SetBool("eat", true);
		animZombie.SetBool("canGo", false);

	}

	public void TriggerCollider()
	{
		helperBeSqueeze.SetTimeEat(4f);
		effectCollider.SetActive( true );

		if( poolEffectManager == null )
		{
			poolEffectManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<PoolEffectManager>();

		}

		// effectSpawn keeps its value until TriggerEndAttack clears it, so calling TriggerCollider
		// again on the same helper reuses the one effect.
		if( effectSpawn == null)
		{
			effectSpawn = poolEffectManager.GetEffect( TypeEffect.FireBurnHelper );
			effectSpawn.transform.position = helperBeSqueeze.transform.position + new Vector3(0, 1 , 0 );
			effectSpawn.SetActive( true );
		}
	}
	public void TriggerEndAttack()
	{
		// Unity treats a destroyed object as null, so walking resumes only after the helper has
		// been destroyed.
		if( helperBeSqueeze == null )
		{
			animZombie.SetBool("canGo", true);
			animZombie.SetBool("eat", false);
			generalZombie.SetGoZombie( true );
			effectSpawn.SetActive( false );
			effectSpawn = null;
		}

	}
}
