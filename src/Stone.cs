/*
 * Handles a stone obstacle that wears down as it is eaten. Its sprite changes as eating time
 * passes 20, 40, 60 and 70. Past InforItemHelp.TIME_EAT_STONE it gives back a drag slot, frees its
 * board slot and destroys itself.
 */
using UnityEngine;

public class Stone : GeneralHelp {

    public SpriteRenderer spriteStone;
    public Sprite[] spriteStones;
    private float[] timeChange = new float[] {20,40,60,70};

	// Use this for initialization
	void Start () {
        Init();
	}

    public override void SetTimeEat(float dentaTime)
    {
        lock (syncObj)
        {
            timeEatCurrent += dentaTime;
            SetSpriteStone();
        }
    }

    void SetSpriteStone()
    {
        if (timeEatCurrent > InforItemHelp.TIME_EAT_STONE && !isChangeNumberDrag)
        {
            if (fireBurn != null) Destroy(fireBurn);
            isChangeNumberDrag = true;
            canvasController.ChangeNumbCanDrag(1);
            // The slot key is row + col * SlotManager.NUMB_ROW.
            DragHelp.markSlot.Remove(row + col * SlotManager.NUMB_ROW);
            Destroy(gameObject);
        }
        // Scanning from the highest threshold down picks the last one passed; for 45, index 1 is
        // used.
        for (int i = timeChange.Length-1; i >=0; i--)
        {
            if (timeEatCurrent > timeChange[i])
            {
                spriteStone.sprite = spriteStones[i];
                break;
            }
        }
    }

    public override void Shoot()
    {
    }

    public override void StartWhenHitGround()
    {
    }
}
