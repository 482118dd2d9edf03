/*
 * Moves at burrowed speed and counts hits one at a time. The arm falls at 7. At 10 the head falls
 * and the first box collider is destroyed. At 12 BulletFinal runs.
 */
using UnityEngine;

public class ZombieDoctor1 : GeneralZombie,IlifeZombie
{
	public GameObject head;
	public GameObject arm;

	void Awake()
	{
		speed = ConstanGame.VELOCTITY_ZOMBIE_BURROWED;
	}

	public void SetLife (int lifeDie)
	{
		lock( syncObj )
		{
			while( lifeDie > 0 )
			{
				lifeDie --;
				lifeCurrent ++;
				
				switch( lifeCurrent )
				{
				case 7 :
					arm.transform.parent = null;
					// Once a part is unparented its localScale is its world scale, so copying the
					// body's scale keeps the part the same size.
					arm.transform.localScale = transform.localScale;
					wayZombieDie.Falling(this.arm);
					break;
				case 10 :
					head.transform.parent = null;
					head.transform.localScale = transform.localScale;
					wayZombieDie.Falling(this.head);
					Destroy( gameObject.GetComponents<BoxCollider2D>()[0] );
					break;
				case 12:
					BulletFinal();
					break;
				}
			}
		}
	}
}
