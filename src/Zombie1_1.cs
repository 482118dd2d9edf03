/*
 * Damage is counted one point at a time: the arm drops at 7, the head drops and the first box
 * collider is removed at 10, and BulletFinal runs at 14.
 */
using UnityEngine;

public class Zombie1_1 : GeneralZombie,IlifeZombie
{
    public GameObject head,arm;
    void Awake()
    {
        speed = ConstanGame.VELOCITY_NOMAL;

    }
    public void SetLife(int lifeDie)
    {
        lock (syncObj)
        {
            // Because points are added singly, a hit that jumps past a threshold still triggers
            // it; for example, 6 damage taken at 5 passes both 7 and 10.
            while (lifeDie > 0)
            {
                lifeDie--;
                lifeCurrent++;
                switch (lifeCurrent)
                {
                    case 7:
                        arm.transform.parent = null;
                        arm.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(arm);
                        break;
                    case 10:
                        head.transform.parent = null;
                        head.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(head);
                        Destroy(gameObject.GetComponents<BoxCollider2D>()[0]);
                        break;
                    case 14:
                        BulletFinal();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
