using UnityEngine;

/// <summary>
/// This hat-wearing zombie counts damage one point at a time. The hat sprite changes at 5 and 10
/// and is cleared at 15. The arm drops at 20, the head and the first box collider go at 25, and
/// BulletFinal runs at 30.
/// </summary>
public class Zombie2_2 : GeneralZombie,IlifeZombie
{
    public Sprite[] spriteHats;
    public GameObject head,arm;
    public SpriteRenderer spriteHat;

    void Awake()
    {
        speed = ConstanGame.VELOCITY_NOMAL;

    }
    public void SetLife(int lifeDie)
    {
        lock (syncObj)
        {
            // Single-point steps mean 12 damage taken at 4 passes 5, 10 and 15, so the hat goes
            // through both sprites and then disappears within one call.
            while (lifeDie > 0)
            {
                lifeDie--;
                lifeCurrent++;
                switch (lifeCurrent)
                {
                    case 5:
                        spriteHat.sprite = spriteHats[0];
                        break;
                    case 10:
                        spriteHat.sprite = spriteHats[1];
                        break;
                    case 15:
                        // A null sprite leaves the hat renderer showing nothing.
                        spriteHat.sprite = null;
                        break;
                    case 20:
                        arm.transform.parent = null;
                        arm.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(arm);
                        break;
                    case 25:
                        head.transform.parent = null;
                        head.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(head);
                        Destroy(gameObject.GetComponents<BoxCollider2D>()[0]);
                        break;
                    case 30:
                        BulletFinal();
                        break;
                    default:
                        break;

                }
            }
        }
    }
}
