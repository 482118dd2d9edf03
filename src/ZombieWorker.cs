using UnityEngine;

/// <summary>
/// Damage is counted one point at a time: the arm drops at 10, the head drops and the first box
/// collider is removed at 13, and BulletFinal runs at 16.
/// </summary>
public class ZombieWorker : GeneralZombie,IlifeZombie
{
    public GameObject head, arm;
    void Awake()
    {
        speed = ConstanGame.VELOCITY_NOMAL;

    }
    public void SetLife(int lifeDie)
    {
        lock (syncObj)
        {
            // Stepping by one lets a hit that overshoots still trigger each threshold; for
            // example, 5 damage taken at 9 passes both 10 and 13.
            while (lifeDie > 0)
            {
                lifeDie--;
                lifeCurrent++;
                switch (lifeCurrent)
                {
                    case 10:
                        arm.transform.parent = null;
                        arm.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(arm);
                        break;
                    case 13:
                        head.transform.parent = null;
                        head.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(head);
                        Destroy(gameObject.GetComponents<BoxCollider2D>()[0]);
                        break;
                    case 16:
                        BulletFinal();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
