/*
 * Moves at normal speed; SetLife counts hits one at a time and calls BulletFinal when the count
 * reaches 14.
 */
using UnityEngine;

public class Zombie3Head : GeneralZombie,IlifeZombie
{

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
				case 14 :
					BulletFinal();
					break;
				}
			}
		}
	}
}
