using UnityEngine;

/// <summary>
/// This zombie counts damage one point at a time: the arm drops at 10, the head at 20, and
/// BulletFinal runs at 22. No box collider is removed when the head drops.
/// </summary>
public class Zombie3_2 : GeneralZombie, IlifeZombie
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
            // example, 11 damage taken at 9 passes both 10 and 20.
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
                    case 20:
                        head.transform.parent = null;
                        head.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(head);
                        break;
                    case 22:
                        BulletFinal();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
