using UnityEngine;

/// <summary>
/// Damage is counted one point at a time: the arm drops at 15, the head drops and the first box
/// collider is removed at 20, and BulletFinal runs at 25.
/// </summary>
public class Zombie2_1 : GeneralZombie,IlifeZombie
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
            // Stepping by one lets a hit that overshoots still trigger each threshold; for
            // example, 7 damage taken at 14 passes both 15 and 20.
            while (lifeDie > 0)
            {
                lifeDie--;
                lifeCurrent++;
                switch (lifeCurrent)
                {
                    case 15:
                        arm.transform.parent = null;
                        arm.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(arm);
                        break;
                    case 20:
                        head.transform.parent = null;
                        head.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(head);
                        Destroy(gameObject.GetComponents<BoxCollider2D>()[0]);
                        break;
                    case 25:
                        BulletFinal();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
