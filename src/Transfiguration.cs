/*
 * On a zombie marked as parent and in play mode, waits a preparation time, then flashes all body
 * sprites between normal and tinted for the same length of time. It then restores the colours and
 * spawns two three-head zombies through ManagerZombie, in two different rows other than its own,
 * each a short way to the left of it. Each spawned zombie gets isParent false in the same step
 * that activates it, before its Start runs, so it does not split again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Transfiguration : MonoBehaviour 
{
	protected IList<SpriteRenderer> lsBody;
	public Transform tranRoot;

	private PoolEffectManager poolEffectManager;
	private ManagerZombie managerZombie;

	private Transform tranZombie;

	public bool isParent;

	void Start()
	{
		// Only objects marked as parent split; the zombies this spawns have the flag cleared.
		if( isParent && gameObject.GetComponent<GeneralZombie>().modeZombie == ModeZombie.Play )
		{
			StartCoroutine( SplitZombie() );
		}

		tranZombie = gameObject.transform;
	}

	private IEnumerator SplitZombie()
	{
		// The split happens after twice this constant: one plain wait, then the same length of
		// flashing.
		yield return new WaitForSeconds( ConstanGame.TIME_PREPARE_3HEAD_DIVIDE );
		if( lsBody == null)
		{
			lsBody = new List<SpriteRenderer>();
			RecursiveBody( tranRoot);
		}
		float timeStart = Time.time ;
		Color colorOrigin = new Color( 1,1,1,1);
		Color colorFade = new Color( 1,0.5f ,0.5f,0.3f);
		Color colorChange = colorFade ;

		while( Time.time < timeStart + ConstanGame.TIME_PREPARE_3HEAD_DIVIDE )
		{
			// colorChange starts as the faded colour, so the first pass sets the original colour
			// and the colours then alternate every 0.07 s.
			if( colorChange == colorOrigin )
			{
				colorChange = colorFade ;
			}else
			{
				colorChange = colorOrigin;
			}

			for (int i = 0; i < lsBody.Count; i++) 
			{
				lsBody[i].color = colorChange ;
			}

			yield return new WaitForSeconds(0.07f );
		}

		for (int i = 0; i < lsBody.Count; i++) 
		{
			lsBody[i].color = colorOrigin ;
		}

		// The manager components are looked up once here and reused.
		if( poolEffectManager == null)
		{
			GameObject manager = GameObject.FindGameObjectWithTag("Manager");
			poolEffectManager = manager.GetComponent<PoolEffectManager>();
			managerZombie = manager.GetComponent<ManagerZombie>();
		}

		List<int> lsRowEmpty = new List<int>();
		int rowZombieStand = GetComponent<GeneralZombie>().GetRow();
		for (int i = 0; i < SlotManager.NUMB_ROW ; i++) 
		{
			if( i != rowZombieStand  )
			{
				lsRowEmpty.Add( i );
			}			
		}
		// The first pick is removed from the list before the second draw, so the two new zombies
		// always land in two different rows, neither of them the parent's.
		int rowSpawn = lsRowEmpty[ Random.Range(0, lsRowEmpty.Count) ];

		lsRowEmpty.Remove( rowSpawn );
		StartCoroutine( SpawnZombie( rowSpawn ) );

		rowSpawn = lsRowEmpty[ Random.Range(0, lsRowEmpty.Count) ];
		StartCoroutine( SpawnZombie( rowSpawn ) );
	}

	private IEnumerator SpawnZombie( int rowSpawn )
	{
		// The Zombie3Head prefab must have a Transfiguration component.
		GameObject zombieNew = managerZombie.SpawnZombie( (int) TypeZombie.Zombie3Head , rowSpawn , Vector3.zero);

		// Placed 0.2 to 2 units left of the parent, at the height of its own row's spawn point.
		Vector3 posZombieNew = new Vector3(tranZombie.position.x - Random.Range( 0.2f , 2f)
		                                 , zombieNew.transform.position.y , 0);
		zombieNew.transform.position = posZombieNew;
		
		
		GameObject explosion = poolEffectManager.GetEffect( TypeEffect.FireSpawn3Head );
		explosion.transform.position = posZombieNew + new Vector3(0, 1.8f , 0);
		explosion.SetActive( true );

		// The explosion is shown 0.1 s before the zombie appears under it.
		yield return new WaitForSeconds( 0.1f );
		zombieNew.SetActive( true );
		zombieNew.GetComponent<GeneralZombie>().SetModeZombie( ModeZombie.Play );
		zombieNew.GetComponent<Animator>().Play("Go");
		zombieNew.GetComponent<Transfiguration>().isParent = false;
	}



	/// <summary>
	/// Collects sprite renderers. A leaf adds its own renderer if it has one. An inner node that
	/// has a renderer adds it and returns without visiting its children; otherwise the method
	/// recurses into each child.
	/// </summary>
	protected  void RecursiveBody( Transform tranCheck )
	{
		if( tranCheck.childCount == 0 )
		{
			SpriteRenderer spriteCheck = tranCheck.gameObject.GetComponent<SpriteRenderer>();
			if( spriteCheck != null )
			{
				lsBody.Add( spriteCheck );
			}
			return;
		}else
		{
			for (int i = 0; i < tranCheck.childCount; i++) 
			{
				if( tranCheck.GetComponent<SpriteRenderer>() != null )
				{
					lsBody.Add( tranCheck.GetComponent<SpriteRenderer>() );
					return;
				}
				RecursiveBody( tranCheck.GetChild(i) );
			}
		}
	}
}
