/*
 * Uses doctor speed with the same hit thresholds of 7, 10 and 12 for the arm, the head and
 * BulletFinal. TriggerStop and TriggerWalk clear and set canGo.
 */
using UnityEngine;

public class ZombieDoctor2 : GeneralZombie,IlifeZombie
{
	public GameObject head;
	public GameObject arm;

	void Awake()
	{
		speed = ConstanGame.VELOCTITY_ZOMBIE_DOCTOR;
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

	public void TriggerStop()
	{
		canGo = false ;
	}

	public void TriggerWalk()
	{
		canGo = true ;
	}
}
