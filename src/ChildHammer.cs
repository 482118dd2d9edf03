/*
 * A zombie that Init places at a spawn point and then hops along an arc, ending 3 units left and
 * 0.2 up. When the hop ends it enters play mode and shows its shadow. SetLife counts hits one at a
 * time: the arm falls at 2; at 4 the head falls and the first box collider is destroyed; at 6
 * BulletFinal runs.
 */
using UnityEngine;
using System.Collections;

public class ChildHammer : GeneralZombie , IlifeZombie {
	public GameObject head;
	public GameObject arm;

	private Transform tranZombie;

	public GameObject shadowZombie;

	private  Vector3 bending = new Vector3(0 ,1 , 0);

	void Awake ()
	{
		// Awake runs before Init, so speed is already set when the zombie starts moving.
		speed = ConstanGame.VELOCTITY_CHILD_HAMMER;
	}

	public void Init( Vector3 posSpawn)
	{
		// MoveToPosition writes to this transform every frame, so it must be set before that
		// coroutine starts.
		tranZombie = gameObject.transform;
		transform.position = posSpawn;
		StartCoroutine( MoveToPosition(posSpawn , posSpawn + new Vector3(-3f , 0.2f, 0) )  );
	}

	public void SetLife (int lifeDie)
	{
		lock( syncObj )
		{
			// Damage is applied one point at a time, so no threshold is skipped. For example, a
			// hit of 3 taken at lifeCurrent 1 passes through both 2 and 4 and drops the arm and
			// the head.
			while( lifeDie > 0 )
			{
				lifeDie --;
				lifeCurrent ++;
				
				switch( lifeCurrent )
				{
				case 2 :
					arm.transform.parent = null;
					wayZombieDie.Falling(this.arm);
					break;
				case 4 :
					head.transform.parent = null;
					wayZombieDie.Falling(this.head);
					Destroy( gameObject.GetComponents<BoxCollider2D>()[0] );
					break;
				case 6:
					BulletFinal();
					break;
				}
			}
		}
	}

	private IEnumerator MoveToPosition(Vector3 positionStart , Vector3 positionEnd)
	{
		float timeStamp = Time.time ;
		while(Time.time < timeStamp + ConstanGame.TIME_TO_TRAVEL_HAMMER_CHILD)
		{
			Vector3 currentPos = Vector3.Lerp(positionStart, positionEnd, (Time.time - timeStamp)/ConstanGame.TIME_TO_TRAVEL_HAMMER_CHILD);
			currentPos.x += bending.x * Mathf.Sin( Mathf.Clamp01( (Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_HAMMER_CHILD ) * Mathf.PI );
			currentPos.y += bending.y * Mathf.Sin( Mathf.Clamp01( (Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_HAMMER_CHILD ) * Mathf.PI) * 1.2f;
			currentPos.z += bending.z * Mathf.Sin( Mathf.Clamp01( (Time.time - timeStamp) / ConstanGame.TIME_TO_TRAVEL_HAMMER_CHILD ) * Mathf.PI );
			
			tranZombie.position = currentPos;
			
			yield return null;
		}

        // The zombie enters play mode only after the hop has finished.
        SetModeZombie(ModeZombie.Play);
		shadowZombie.SetActive( true );
	}
}
