/*
 * Runs a level's zombie waves. Start reads the level, creates show-mode copies of each zombie type
 * in it and picks a row order. StartSpawnZombie destroys those copies and, after a delay, starts
 * one spawner coroutine per wave, spaced by that wave's size plus 20 seconds. Every spawned zombie
 * goes into lsZombies. RemoveZombie ends the game two seconds after that list is empty and the
 * last zombie of each wave has been spawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Play.Scripts;
using Assets.Play.Scripts.ReadFile;

public class ManagerZombie : MonoBehaviour 
{
	public GameObject[] posSpawn;
	public Transform _Dynamic;

	public GameObject[] preZombie;
	private List<GameObject> zombieDemo;

	public CanvasController canvasController;

	private Level level;

	private int numZombieInThisWave;
	
	private int waveCurrent;
	private int waveSpawned;

	/// <summary>
	/// Five row orders, each a permutation of rows 0 to 4. The spawner walks one order and draws a
	/// new one after five zombies.
	/// </summary>
	private int[][] road = new int[][] {
		new int[]{0,3,1,4,2},new int[]{1,0,2,4,3},new int[]{2,4,3,0,1},
		new int[]{3,1,2,4,0},new int[]{4,1,3,0,2}
	};
	private int[] row ;

	/// <summary>
	/// Starts at -1, so the first spawn raises it to 0 and uses row[0].
	/// </summary>
	private int countRandomRowStand = -1;

	private FunctionSorder functionSorder ;

	[SerializeField]
	private UnityEngine.UI.Image lineWent;
	private IEnumerator lineZombie;

	private List<GameObject> lsZombies ;

	/// <summary>
	/// Per-row counter that cycles 0 to 4, giving up to five zombies in one row distinct sorting
	/// orders.
	/// </summary>
	private int[] indexOrder ;

	void  Start()
	{
		lsZombies = new List<GameObject>();
		level = ReadJsonLevel.Read( canvasController.GetLevel() );
		waveCurrent = 0;
		canvasController.SetUpNumbCanDrag( level.numPlantCanDrag );

		zombieDemo = new List<GameObject>();
		for (int i = 0; i < level.typeZombies.Count; i++) 
		{
			GameObject zombie = preZombie[ level.typeZombies[i] ];
			GameObject zombieDemoTemp = Instantiate( zombie );
			zombieDemoTemp.GetComponent<GeneralZombie>().SetModeZombie( ModeZombie.Show );
			zombieDemo.Add( zombieDemoTemp );
		}

		row = road[ Random.Range(0, road.Length) ];
		functionSorder = new FunctionSorder();
		indexOrder = new int[ SlotManager.NUMB_ROW ];
	}

	public Level GetLevel()
	{
		return level;
	}

	public void StartSpawnZombie()
	{
		StartCoroutine( SpawnZombieInLevel() );

		for (int i = 0; i < zombieDemo.Count; i++) 
		{
			Destroy( zombieDemo[i] );
		}
    }

	public IEnumerator SpawnZombieInLevel()
	{
		yield return new WaitForSeconds( ConstanGame.TIME_START_SPAWN_ZOMBIE );
		Wave[] waves ;
		for ( int i =0 ; i < level.lsWave.Count ; i++)
		{
			waves = level.lsWave[i];
			StartCoroutine( SpawnZombie(waves));
			waveCurrent++;
			
			// Target fill for the progress bar. For example, after wave 2 of 4 the bar drains to
			// 0.5.
			lineZombie = LineZombie( 1 - (float)waveCurrent/ level.lsWave.Count);
			StartCoroutine( lineZombie );

			// StartCoroutine ran SpawnZombie up to its first yield, so numZombieInThisWave already
			// holds this wave's count; a wave of 6 waits 26 s. Each zombie in a wave waits 5 to 8
			// s, so consecutive waves can spawn at the same time.
			yield return new WaitForSeconds( numZombieInThisWave + 20);
		}
	}

	private IEnumerator SpawnZombie( Wave[] waves )
	{
		// Turns each wave entry's count into that many copies of its type. For example, type 1 ×2
		// and type 3 ×1 give [1, 1, 3].
		List<int> zombieCanSpawns = new List<int>();
		for ( int i = 0 ; i < waves.Length ; i++)
		{
			for (int j = 0; j < waves[i].numZombie; j++) 
			{
				zombieCanSpawns.Add( waves[i].typeZombie );
			}
		}
		numZombieInThisWave = zombieCanSpawns.Count;
		while(zombieCanSpawns.Count > 0 )
		{
			int indexZombie = Random.Range( 0 , zombieCanSpawns.Count  );

			// The counter runs 0, 1, 2, 3, 4. On the next spawn it resets to 0 with a freshly
			// drawn order, so each order supplies five zombies.
			if( countRandomRowStand == 4 )
			{
				row = road[ Random.Range(0, road.Length) ];
				countRandomRowStand = 0 ;
			}else
			{
				countRandomRowStand++;
			}
				
			GameObject goZombie = Instantiate( preZombie[ zombieCanSpawns[indexZombie] ] , posSpawn[ row[countRandomRowStand] ].transform.position 
			                              , Quaternion.identity );
			lsZombies.Add( goZombie );
			// The wave has come in full once its last zombie is out.
			if( zombieCanSpawns.Count == 1 ) waveSpawned++;

			GeneralZombie generalZombie = goZombie.GetComponent<GeneralZombie>();
            generalZombie.SetModeZombie( ModeZombie.Play );

			// Sorting order is row*30 + 20 + slot*2. For example, row 2 with counter 2 gives 60 +
			// 20 + 4 = 84. Rows are 30 apart, so the five slots of a row never overlap another
			// row's range.
			functionSorder.SetLayerForShowGO( goZombie.transform , "Play" , row[countRandomRowStand]*30+20 + indexOrder[row[countRandomRowStand]]*2 ) ;

			if( indexOrder[row[countRandomRowStand]] == 4 )
			{
				indexOrder[row[countRandomRowStand]] = 0 ;
			}else
			{
				indexOrder[row[countRandomRowStand]]++;
			}
			
			goZombie.transform.parent = _Dynamic;
			goZombie.GetComponent<Animator>().Play("Go");
			generalZombie.SetRow( row[countRandomRowStand]);

			yield return new WaitForSeconds( Random.Range(5f , 8f ) );
			// The entry is removed only after the wait, so the Count == 1 check above sees the
			// last zombie before the list empties.
			zombieCanSpawns.RemoveAt( indexZombie );
		}
	}

	/// <summary>
	/// Spawns the zombie.
	/// </summary>
	/// <returns>The zombie.</returns>
	/// <param name="indexZombie">Index zombie.</param>
	/// <param name="rowStand">Row stand.</param>
	/// <param name="positionStand">Position stand.</param>
	public GameObject SpawnZombie( int indexZombie , int rowStand , Vector3 positionStand )
	{
		// Vector3.zero means "use this row's spawn point", so the world origin itself cannot be
		// requested as a position.
		if( positionStand == Vector3.zero )
		{
			positionStand = posSpawn[rowStand].transform.position;
		}
		GameObject goZombie = Instantiate( preZombie[indexZombie] ,positionStand , Quaternion.identity );
		// Returned inactive; the caller activates it and sets its mode. Unlike the wave spawner,
		// this does not advance indexOrder or waveSpawned.
		goZombie.SetActive( false );

		lsZombies.Add( goZombie );
		GeneralZombie generalZombie = goZombie.GetComponent<GeneralZombie>();

		functionSorder.SetLayerForShowGO( goZombie.transform , "Play" , rowStand*30+20+ indexOrder[rowStand]*2 ) ;

		goZombie.transform.parent = _Dynamic;

		generalZombie.SetRow( rowStand);
		goZombie.GetComponent<Animator>().Play("Go");

		return goZombie;
	}

	public List<GameObject> GetListZombie()
	{
		return lsZombies;
	}

	public void RemoveZombie( GameObject zombieRemove )
	{
		lsZombies.Remove( zombieRemove );
		// The level ends only when the list is empty and every wave has come in full.
		if( lsZombies.Count == 0  && waveSpawned == level.lsWave.Count)
		{
			StartCoroutine( ShowPnFinish() );
		}
	}

	private IEnumerator ShowPnFinish()
	{
		yield return new WaitForSeconds(2f);
		canvasController.FinishGame();
	}

	private IEnumerator LineZombie( float maxFill )
	{
		// Lowers the fill by 0.001 every 0.1 s, about 0.01 per second, so going from 1 to 0.75
		// takes roughly 25 s. Earlier LineZombie coroutines are not stopped, so several can lower
		// the same fill at once.
		while( lineWent.fillAmount > maxFill)
		{
			lineWent.fillAmount -= 0.001f;
			yield return new WaitForSeconds(0.1f );
		}
	}
}
