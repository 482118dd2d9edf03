using UnityEngine;

/// <summary>
/// A shield whose sprite changes every 10 damage and which is destroyed at 50.
/// </summary>
public class Shield : MonoBehaviour, IlifeZombie
{
    private SpriteRenderer spriteShield;
    private int lifeCurrent,row;
    /// <summary>
    /// Needs at least four sprites, in order of wear.
    /// </summary>
    public Sprite[] sprites;
    private void Start()
    {
        spriteShield = gameObject.GetComponent<SpriteRenderer>();
        row = transform.parent.GetComponent<GeneralZombie>().GetRow();

    }
    /// <summary>
    /// Unlike the enemies, damage here is added in one step, so each sprite covers a band of ten.
    /// For example, going from 8 to 12 sets the sprite of 10; any total from 50 on destroys it.
    /// </summary>
    public void SetLife(int lifeDie)
    {
        lifeCurrent += lifeDie;
        switch (lifeCurrent)
        {
            case >= 10 and < 20:
                spriteShield.sprite = sprites[0];
                break;
            case >= 20 and < 30:
                spriteShield.sprite = sprites[1];
                break;
            case >= 30 and < 40:
                spriteShield.sprite = sprites[2];
                break;
            case >= 40 and < 50:
                spriteShield.sprite = sprites[3];
                break;
            case >= 50:
                Destroy(gameObject);
                break;
        }
    }
    public int GetRow()
    {
        return row;
    }
}
