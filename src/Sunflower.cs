/*
 * Handles a sunflower. After it lands, its head sprites slowly brighten from dark to full. It then
 * fires the "SpawnSun" animator trigger. EndSpawnSun releases one pooled sun per head sprite and
 * darkens the head again. Eating damage builds up in SetTimeEat until the plant frees its slot and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Sunflower : GeneralHelp
{
    private static readonly Color COLOR_DARK = new Color(0.537f, 0.537f, 0.537f, 1);
    private GameObject sun;
    private Transform tranFlower;
    public SpriteRenderer[] headSunflower;
    private Animator animSunflower;
    private AudioSource audioSpawnSun;

    private IEnumerator spawnSun;

	// Use this for initialization
	void Start () {
        tranFlower = gameObject.transform;
        animSunflower = gameObject.GetComponent<Animator>();
        Init();
        audioSpawnSun = gameObject.GetComponent<AudioSource>();
	}

    IEnumerator SpawnSun()
    {
        while (true)
        {
            // Brightness climbs 0.05 from 0.5 per wait, about ten waits of TIME_SPAWN_SUN / 9
            // each, before the trigger fires.
            float fade = 0.5f;
            float timeWait = ConstanGame.TIME_SPAWN_SUN / 9;
            while (fade < 1)
            {
                fade += 0.05f;
                for (int i = 0; i < headSunflower.Length; i++)
                {
                    headSunflower[i].color = new Color(fade, fade, fade, 1);
                }
                yield return new WaitForSeconds(timeWait);
            }
            animSunflower.SetTrigger("SpawnSun");
            // A short pause after the trigger before the next brightening cycle begins.
            yield return new WaitForSeconds(0.13f);
        }
        
    }

    public void EndSpawnSun()
    {
        for (int i = 0; i < headSunflower.Length; i++)
        {
            sun = managerBullet.GetBullet(typeHelp);
            sun.SetActive(true);
            // Sorting order grows with the row, for example 20 for row 2, so suns from lower rows
            // draw over those above.
            sun.GetComponent<Star>().SpawnSun(row*10,TypeStar.Sunflower);
            sun.transform.position = tranFlower.position;
            headSunflower[i].color = COLOR_DARK;
        }
        if (managerMusic.GetSound()) audioSpawnSun.Play();
    }

    public override void Shoot()
    {
        
    }

    /// <summary>
    /// Darkening the head first makes the brightening loop start from the same dim state each
    /// cycle.
    /// </summary>
    public override void StartWhenHitGround()
    {
        for (int i = 0; i < headSunflower.Length; i++)
        {
            headSunflower[i].color = COLOR_DARK;
        }
        spawnSun = SpawnSun();
        StartCoroutine(spawnSun);
    }

    public override void SetTimeEat(float dentaTime)
    {
        lock (syncObj)
        {
            timeEatCurrent += dentaTime;
            // The isChangeNumberDrag flag keeps the slot refund and removal from running twice.
            if (timeEatCurrent > InforItemHelp.TIME_EAT_NOMAR && !isChangeNumberDrag)
            {
                if (fireBurn != null) Destroy(fireBurn);
                isChangeNumberDrag = true;
                canvasController.ChangeNumbCanDrag(1);
                DragHelp.markSlot.Remove(row + col * SlotManager.NUMB_ROW);
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Stops the loop started in StartWhenHitGround, where spawnSun is set.
    /// </summary>
    public void StopSpawn()
    {
        StopCoroutine(spawnSun);
    }
}
