using UnityEngine;

/// <summary>
/// This zombie counts damage one point at a time: the arm drops at 4, the head at 6, and
/// BulletFinal runs at 8. No box collider is removed when the head drops.
/// </summary>
public class Zombie3_1 : GeneralZombie, IlifeZombie
{
    public GameObject head, arm;
    void Awake()
    {
        // Uses its own speed constant, where the other zombies in these files use VELOCITY_NOMAL.
        speed = ConstanGame.VELOCITY_ZOMBIE3_1;

    }
    public void SetLife(int lifeDie)
    {
        lock (syncObj)
        {
            // For example, 3 damage taken at 3 passes 4 and 6, so both parts fall in one call.
            while (lifeDie > 0)
            {
                lifeDie--;
                lifeCurrent++;
                switch (lifeCurrent)
                {
                    case 4:
                        arm.transform.parent = null;
                        arm.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(arm);
                        break;
                    case 6:
                        head.transform.parent = null;
                        head.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(head);
                        break;
                    case 8:
                        BulletFinal();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
