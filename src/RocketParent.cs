/*
 * Drives a rocket that rises, picks a target, spins toward it, then splits into up to three child
 * rockets, one per lane. SetupStartRocket resets it and sets its row. Shoot launches it and
 * records three ray origins. Update then waits for the top of the climb and starts
 * RotateRocketParent. Children are counted as they launch, and each one calls SetDiactiveParent
 * when done. The parent stays active until that count returns to zero.
 */
using UnityEngine;
using System.Collections;

public class RocketParent : MonoBehaviour {

    [SerializeField]
    private GameObject smoke;

    private Transform tranRocketParent;
    private SpriteRenderer spriteRocketParent;
    private Rigidbody2D rigidRocketParent;

    /// <summary>
    /// Ray origins for the rocket's own lane and the lanes 1.1 units above and below; the upper one
    /// is paired with row - 1.
    /// </summary>
    private Vector3 posRayRowCurrent, posRayRowUp, posRayRowDown;
    private bool canPlayUpdate;
    private int row;

    /// <summary>
    /// Each launched child adds one here; SetDiactiveParent takes one off.
    /// </summary>
    private RaycastHit2D[] rayZombieCanFires;
    private float posY;

    [SerializeField]
    private GameObject[] rocketChilds;
    [SerializeField]
    private GameObject fragment;

    protected RaycastZombie raycastZombie;

    private int numbRocketChildSpawn; 

    private IEnumerator rotateRocketParent;

    void Awake()
    {
        tranRocketParent = gameObject.transform;
        spriteRocketParent = gameObject.GetComponent<SpriteRenderer>();
        rigidRocketParent = gameObject.GetComponent<Rigidbody2D>();
        raycastZombie = new RaycastZombie();
    }


    void Update()
    {
        if (canPlayUpdate)
        {
            // The turn starts only once the rocket is above its launch height and no longer
            // rising, at the top of its climb.
            if (tranRocketParent.position.y > posY)
            {
                if (rigidRocketParent.velocity.y <= 0)
                {
                    // Switching to kinematic stops gravity from pulling it back down while it
                    // spins.
                    rigidRocketParent.isKinematic = true;
                    rotateRocketParent = RotateRocketParent();
                    StartCoroutine(rotateRocketParent);
                    canPlayUpdate = false;
                }
            }
        }
    }

    IEnumerator RotateRocketParent()
    {
        // Searches the rocket's own row first, then the row above, then the row below.
        GameObject zombieNearest = FindZombieNearestIn3Row();
        if (zombieNearest == null)
        {
            smoke.SetActive(false);
            fragment.SetActive(true);
            // The fragment is detached so it stays visible after this object is deactivated on the
            // next line.
            fragment.transform.parent = null;
            gameObject.SetActive(false);
            StopCoroutine(rotateRocketParent);
        }
        else
        {
            Vector2 difference = tranRocketParent.position - zombieNearest.transform.position - new Vector3(0,0.7f,0);

            // With the rocket at (0,5) and a zombie at (3,0), difference is (-3,4.3), atan2 gives
            // -34.9°, and the result is 34.9 - 900 = -865.1. The loop turns -30° for 28 frames and
            // -25.1° on the 29th. That is two full turns plus 145.1° clockwise.
            float rotateDictance = Mathf.Abs(Mathf.Atan2(difference.x, difference.y) * Mathf.Rad2Deg) - 180 - 720;
            while (rotateDictance < 0)
            {
                if (rotateDictance + 30 <= 0) tranRocketParent.Rotate(new Vector3(0, 0, -30));
                else tranRocketParent.Rotate(new Vector3(0, 0, rotateDictance));
                rotateDictance += 30;
                // Yielding 0 waits one frame, so the spin plays out at 30° per frame.
                yield return 0;
            }

            // Only the sprite is hidden here, so the object stays active until SetDiactiveParent
            // deactivates it.
            spriteRocketParent.enabled = false;
            smoke.SetActive(false);
            fragment.SetActive(true);

            GameObject zombieToRotate = raycastZombie.GetZombieNearest(posRayRowUp, row - 1);
            if (zombieToRotate != null)
            {
                numbRocketChildSpawn++;
                rocketChilds[0].GetComponent<RocketChild>().SetUpStart(row - 1, zombieToRotate);
                rocketChilds[0].SetActive(true);
            }
            zombieToRotate = raycastZombie.GetZombieNearest(posRayRowCurrent, row);
            if (zombieToRotate != null)
            {
                numbRocketChildSpawn++;
                rocketChilds[1].GetComponent<RocketChild>().SetUpStart(row, zombieToRotate);
                rocketChilds[1].SetActive(true);
            }
            zombieToRotate = raycastZombie.GetZombieNearest(posRayRowDown, row + 1);
            if (zombieToRotate != null)
            {
                numbRocketChildSpawn++;
                rocketChilds[2].GetComponent<RocketChild>().SetUpStart(row + 1, zombieToRotate);
                rocketChilds[2].SetActive(true);
            }
            // The target may have gone during the spin; with no child to report back, it hides now.
            if (numbRocketChildSpawn == 0)
            {
                fragment.transform.parent = null;
                gameObject.SetActive(false);
            }
        }
    }

    GameObject FindZombieNearestIn3Row()
    {
        GameObject zombieFound = raycastZombie.GetZombieNearest(posRayRowCurrent, row);
        if (zombieFound != null) return zombieFound;
        zombieFound = raycastZombie.GetZombieNearest(posRayRowUp, row-1);
        if (zombieFound != null) return zombieFound;
        zombieFound = raycastZombie.GetZombieNearest(posRayRowDown, row+1);
        if (zombieFound != null) return zombieFound;
        return null;
    }

    /// <summary>
    /// SetupStartRocket must run first, since Update and the rotation read the row it sets.
    /// </summary>
    public void Shoot(Transform _rayZombie)
    {
        rigidRocketParent.velocity = Vector2.zero;
        posRayRowCurrent = _rayZombie.position;
        posRayRowUp = posRayRowCurrent + new Vector3(0, 1.1f, 0);
        posRayRowDown = posRayRowCurrent - new Vector3(0, 1.1f, 0);
        rigidRocketParent.isKinematic = false;
        // A single Force-mode push of 350 acts for one physics step and gives the upward kick;
        // gravity then slows the climb.
        rigidRocketParent.AddForce(Vector2.up * 350, ForceMode2D.Force);
        smoke.SetActive(true);
        // The launch height is the reference Update compares against to detect the top of the
        // climb.
        posY = tranRocketParent.position.y;
        canPlayUpdate = true;
    }

    public void SetupStartRocket(int _row)
    {
        row = _row;
        canPlayUpdate = false;
        smoke.SetActive(false);
        tranRocketParent.rotation = Quaternion.Euler(0, 0, 0);
        tranRocketParent.localScale = new Vector3(1.5f, 1.5f, 1);
        rigidRocketParent.velocity = Vector2.zero;
        rigidRocketParent.gravityScale = 1;
        spriteRocketParent.enabled = true;

        // Reattaches the fragment that the previous flight left detached in the world.
        fragment.transform.parent = tranRocketParent;
        fragment.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Each child rocket calls this when it finishes; the last one to report hides the fragment and
    /// the parent.
    /// </summary>
    public void SetDiactiveParent()
    {
        numbRocketChildSpawn--;
        if (numbRocketChildSpawn == 0)
        {
            fragment.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
