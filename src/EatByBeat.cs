/*
 * Stops the zombie and starts its eat animation on contact, then squeezes the stored helper in
 * TriggerBeSqueeze and lets it walk again in TriggerEndSqueeze; Eat must run before
 * TriggerBeSqueeze, which relies on the helper it keeps.
 */
using UnityEngine;

/// <summary>
/// an bang tan cong
/// </summary>
public class EatByBeat : MonoBehaviour, IWayZombieEat {

	private Animator animZombie;

	private GeneralZombie generalZombie;

	public GameObject effectTrail;
	public GameObject effectCollider;
	private GeneralHelp helperBeSqueeze;

	private ManagerZombie managerZombie;

	void Start () 
	{
		animZombie = this.gameObject.GetComponent<Animator>();
		generalZombie = this.gameObject.GetComponent<GeneralZombie>();
	}

	public void Eat(GameObject helper)
	{
		// Each call replaces the helper kept for TriggerBeSqueeze.
		helperBeSqueeze = helper.GetComponent<GeneralHelp>();
		generalZombie.SetGoZombie(false);
		animZombie.SetBool("eat", true);
	}

	public void StartBeat()
	{
		effectTrail.SetActive(true);
	}

	public void TriggerBeSqueeze()
	{
		effectCollider.SetActive(true);
		helperBeSqueeze.BeSqueeze();
		animZombie.SetBool("eat", false);
		if (generalZombie.typeZombie == TypeZombie.BossHammer)
		{
			// The manager is looked up once and cached for later spawns.
			if (managerZombie == null)
			{
				managerZombie = GameObject.FindGameObjectWithTag("Manager").GetComponent<ManagerZombie>();
			}
			// The boss spawns its child 1.5 units to its left, in the boss's own row.
			Vector3 positionSpawn = transform.position - new Vector3(1.5f, 0, 0);
			GameObject child = managerZombie.SpawnZombie((int) TypeZombie.HammerChild, GetComponent<GeneralZombie>().GetRow(), positionSpawn);
			child.SetActive(true);
			child.GetComponent<ChildHammer>().Init(positionSpawn);
		}
	}

	public void TriggerEndSqueeze()
	{
		generalZombie.SetGoZombie(true);
		effectTrail.SetActive(false);
	}
}
