/*
 * Shows effectPrepareDie at hit 13, then hides it and calls BulletFinal at hit 16.
 */
using UnityEngine;

public class ZombieHammer : GeneralZombie,IlifeZombie {

	public GameObject effectPrepareDie;

	void Awake () {
		speed = ConstanGame.VELOCITY_NOMAL ;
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
				case 13 :
					effectPrepareDie.SetActive( true );
					break;
					
				case 16:
					effectPrepareDie.SetActive( false );
					BulletFinal();
					break;
				}
			}
		}
	}
}
