/*
 * A zombie that walks along its row, marks the slots it enters in DragHelp.slotHavePetard and
 * halts at column 7. While halted, it casts a ray left each frame on the Fruit layer; a new
 * shooting helper in its row becomes the target and starts the eat animation. Shoot fires a pooled
 * bullet at that target; after the bullet's travel time it shows an explosion and sets the
 * helper's eat time to 4. Its first hit clears its two slot flags and calls BulletFinal.
 */
using UnityEngine;
using System.Collections;

public class ZombiePetard : GeneralZombie , IlifeZombie
{
	protected RaycastZombie raycastZombie;

	private bool isShooting;
	private bool startShoot;

	private Vector3 positionRaycast;
	private Transform tranZombie;
	private Animator animZombie;

	private GameObject fruitBeAttacking;

	private PoolEffectManager poolEffectManager;

	public Transform tranShoot;

	private GameObject effectPetard;

	private readonly int COL_STOP = 7;



	void Awake()
	{
		speed = ConstanGame.VELOCTITY_ZOMBIE_DOCTOR;

		raycastZombie = new RaycastZombie();
		tranZombie = gameObject.transform;
		animZombie = gameObject.GetComponent<Animator>();

		// Computed once from the Awake position, so the ray always starts there and not at the
		// zombie's current position.
		positionRaycast = tranZombie.position + new Vector3(0 , 1, 0);

		poolEffectManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<PoolEffectManager>();
	}

	void Update()
	{

		if( modeZombie == ModeZombie.Play )
		{
			if( canGo )
			{
				rigidZombie.velocity = new Vector2( speed , 0);
			}else
			{
				rigidZombie.velocity = Vector2.zero ;
				RaycastHit2D hit = Physics2D.Raycast(positionRaycast, Vector2.left, 20f , 1 << LayerMask.NameToLayer("Fruit") );

				if ( hit.collider != null ) 
				{
					GameObject goFruit = hit.collider.gameObject;
					GeneralHelp generalHelp = goFruit.GetComponent<GeneralHelp>();
						
					// Only a helper other than the current target triggers this, so the eat flag
					// is set once per target.
					if (goFruit != fruitBeAttacking && generalHelp.startShoot && generalHelp.GetRow() == row) 
					{
						fruitBeAttacking = hit.collider.gameObject;
						animZombie.SetBool("eat", true);
					}
				}else
				{
					animZombie.SetBool("eat", false);
				}
			}
		}
	}

	public void SetLife (int lifeDie)
	{
		lock( syncObj )
		{
			while( lifeDie > 0 )
			{
				lifeDie --;
				lifeCurrent ++;

				
				if( lifeCurrent == 1 )
				{
					// These are the two indices ColliderWithSlot sets for columns 7 and 8: col 7
					// gives index row, and col 8 gives row + NUMB_ROW.
					DragHelp.slotHavePetard[ row + SlotManager.NUMB_ROW ] = false ;
					DragHelp.slotHavePetard[ row ] = false ;
					BulletFinal();
				}
			}
		}
	}

	void OnTriggerEnter2D( Collider2D coll )
	{
		if( coll.gameObject.tag == "Fruit" )
		{
			GeneralHelp generalHelp = coll.gameObject.GetComponent<GeneralHelp>();
			if( generalHelp.GetRow() == row && generalHelp.startShoot)
			{
                generalHelp.BeSqueeze();
			}
		}else if( coll.gameObject.tag == "Slot")
		{
			ColliderWithSlot( coll.gameObject  );
		}
	}

	void ColliderWithSlot( GameObject goColl )
	{
		string nameSlot = goColl.name ;
		// Row and column are the slot name's characters 1 and 2. For example, if those characters
		// are '2' and '7', that gives row 2, col 7.
		int myRow = (int)char.GetNumericValue( nameSlot[ 1 ] );
		int myCol = (int)char.GetNumericValue( nameSlot[ 2 ] );

		// Only a new column in its own row counts, so staying in the same slot changes nothing.
		if( myCol != col && myRow == row )
		{
         	col = myCol;
			DragHelp.slotHavePetard[ row + ( col-7 )*SlotManager.NUMB_ROW ] = true ; 
		
			if( col == COL_STOP)
			{
				canGo = false ;
				animZombie.SetBool("isIdle",true);
			}
		}
	}

	public void Shoot()
	{
		animZombie.SetBool("eat", false);
		effectPetard = poolEffectManager.GetEffect( TypeEffect.BulletPetard );

		effectPetard.GetComponent<BulletPetard>().Move( tranShoot.position , fruitBeAttacking.transform.position + new Vector3(0 , 1 , 0) );

		StartCoroutine( Explosion() );
	}

	private IEnumerator Explosion()
	{
		// The helper shot at; another may become the target while the bullet flies.
		GameObject fruitShot = fruitBeAttacking;
		// Waits the same time as the bullet's flight, so the explosion lines up with its arrival.
		yield return new WaitForSeconds( ConstanGame.TIME_TO_TRAVEL_PETARD );
		// If the helper was destroyed during the flight, nothing more happens; the bullet's own
		// coroutine still turns its looping off.
		if( fruitShot == null ) yield break;
		animZombie.SetBool("eat", true);
		effectPetard.GetComponent<BulletPetard>().EffectTurnOnOrOff( false );
		GameObject effectExplosion = poolEffectManager.GetEffect( TypeEffect.ExploBulletPetard );
		effectExplosion.SetActive( true );
		effectExplosion.transform.position = fruitShot.transform.position + new Vector3(0 , 0.5f , 0 ) ;
		fruitShot.GetComponent<GeneralHelp>().SetTimeEat( 4f );
	}
}
