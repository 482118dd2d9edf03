/*
 * Moves at normal speed. The arm falls at hit 10. At 13 the head falls and the first box collider
 * is destroyed. At 16 BulletFinal runs.
 */
using UnityEngine;

public class ZombieFly : GeneralZombie , IlifeZombie
{
	
	public GameObject head;
	public GameObject arm;

	void Awake()
	{
		speed = ConstanGame.VELOCITY_NOMAL;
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
				case 10 :
					arm.transform.parent = null;
					arm.transform.localScale = transform.localScale;
					wayZombieDie.Falling(this.arm);
					break;
				case 13 :
					head.transform.parent = null;
					head.transform.localScale = transform.localScale;
					wayZombieDie.Falling(this.head);
					Destroy( gameObject.GetComponents<BoxCollider2D>()[0] );
					break;
				case 16:
					BulletFinal();
					break;
				}
			}
		}
	}
}
