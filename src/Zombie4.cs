/*
 * This zombie has no detachable parts; damage only counts up, one point at a time, until the 55th
 * point calls BulletFinal.
 */
using UnityEngine;

public class Zombie4 :GeneralZombie, IlifeZombie
{
    void Awake()
    {
        speed = ConstanGame.VELOCITY_NOMAL;
    }
    public void SetLife(int lifeDie)
    {
        lock (syncObj)
        {
            while (lifeDie > 0)
            {
                lifeDie--;
                lifeCurrent++;
                switch (lifeCurrent)
                {

                    // Points beyond 55 only raise the count and trigger nothing.
                    case 55:
                        BulletFinal();
                        break;
                    default:
                        break;
                }
            }
        }
    }

}
