/*
 * This hat-wearing zombie counts damage one point at a time. The hat sprite changes at 3, 6 and 9
 * and is cleared at 12. The arm drops at 19, the head and the first box collider go at 21, and
 * BulletFinal runs at 23.
 */
using UnityEngine;

public class Zombie1_2 : GeneralZombie,IlifeZombie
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
        // Holding syncObj stops concurrent SetLife calls that share it from interleaving their
        // counting.
        lock (syncObj)
        {
            // One point per pass means a big hit still walks through every step it skips, and zero
            // or negative damage changes nothing.
            while (lifeDie > 0)
            {
                lifeDie--;
                lifeCurrent++;
                switch (lifeCurrent)
                {
                    case 3:
                        spriteHat.sprite = spriteHats[0];
                        break;
                    case 6:
                        spriteHat.sprite = spriteHats[1];
                        break;
                    case 9:
                        spriteHat.sprite = spriteHats[2];
                        break;
                    case 12:
                        // With a null sprite the hat renderer draws nothing.
                        spriteHat.sprite = null;
                        break;
                    case 19:
                        arm.transform.parent = null;
                        arm.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(arm);
                        break;
                    case 21:
                        head.transform.parent = null;
                        head.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(head);
                        Destroy(gameObject.GetComponents<BoxCollider2D>()[0]);
                        break;
                    case 23:
                        BulletFinal();
                        break;
                    default:
                        break;

                }
            }
        }
    }
}
