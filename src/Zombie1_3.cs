/*
 * This masked zombie counts damage one point at a time. The mask sprite changes at 5, 10 and 13
 * and is cleared at 18. The arm drops at 25, the head and the first box collider go at 28, and
 * BulletFinal runs at 30.
 */
using UnityEngine;

public class Zombie1_3 : GeneralZombie,IlifeZombie
{
    public Sprite[] spriteMasks;
    public GameObject head, arm;
    public SpriteRenderer spriteMask;
    void Awake()
    {
        speed = ConstanGame.VELOCITY_NOMAL;

    }
    public void SetLife(int lifeDie)
    {
        lock (syncObj)
        {
            // Points are added singly, so 6 damage taken at 9 passes both 10 and 13 and sets each
            // mask sprite in turn.
            while (lifeDie > 0)
            {
                lifeDie--;
                lifeCurrent++;
                switch (lifeCurrent)
                {
                    case 5:
                        spriteMask.sprite = spriteMasks[0];
                        break;
                    case 10:
                        spriteMask.sprite = spriteMasks[1];
                        break;
                    case 13:
                        spriteMask.sprite = spriteMasks[2];
                        break;
                    case 18:
                        spriteMask.sprite = null;
                        break;
                    case 25:
                        arm.transform.parent = null;
                        arm.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(arm);
                        break;
                    case 28:
                        head.transform.parent = null;
                        head.transform.localScale = transform.localScale;
                        wayZombieDie.Falling(head);
                        // Indexing the first BoxCollider2D assumes the object has at least one.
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
