/*
 * Finds zombies by casting a 2D ray to the right on the "Zombie" layer. A hit counts only if it
 * has a GeneralZombie in the requested row, with a column other than -1, that is alive.
 * GetZombieNearest returns that zombie. CheckHaveZombie only reports whether one exists, within 15
 * units or a given distance.
 */
using UnityEngine;
public class RaycastZombie{

    private readonly float DICTANCE_RAYCAST = 15;
    public GameObject GetZombieNearest(Vector3 posRayZombie, int row)
    {
        // Physics2D.RaycastAll returns hits in order of distance, so the first hit that passes the
        // test is the closest one.
        RaycastHit2D[] zombieHits = Physics2D.RaycastAll(posRayZombie, Vector2.right, DICTANCE_RAYCAST, 1 << LayerMask.NameToLayer("Zombie"));

        if (zombieHits.Length > 0)
        {
            GameObject zombieNearest = null;
            for (int i = 0; i < zombieHits.Length; i++)
            {
                zombieNearest = zombieHits[i].collider.gameObject;
                GeneralZombie scriptZombie = zombieNearest.GetComponent<GeneralZombie>();
                // The row test lets a ray from one lane ignore zombies whose colliders reach into
                // it from a neighbouring lane.
                if (scriptZombie != null && row == scriptZombie.GetRow() && scriptZombie.GetCol() != -1 && scriptZombie.IsLive())
                {
                    return zombieNearest;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Lets a caller limit the range, for example to check only zombies just ahead.
    /// </summary>
    public bool CheckHaveZombie(Vector3 posRayZombie, int row, float distanceRay)
    {
        return CheckZombie(posRayZombie, row, distanceRay);
    }

    public bool CheckHaveZombie(Vector3 posRayZombie, int row)
    {
        return CheckZombie(posRayZombie, row, DICTANCE_RAYCAST);
    }


    private bool CheckZombie(Vector3 posRayZombie, int row, float distance)
    {
        RaycastHit2D[] zombieHits = Physics2D.RaycastAll(posRayZombie, Vector2.right, distance, 1 << LayerMask.NameToLayer("Zombie"));

        if (zombieHits.Length > 0)
        {
            GameObject zombieNearest = null;
            for (int i = 0; i < zombieHits.Length; i++)
            {
                zombieNearest = zombieHits[i].collider.gameObject;
                GeneralZombie scriptZombie = zombieNearest.GetComponent<GeneralZombie>();
                if (scriptZombie != null && row == scriptZombie.GetRow() && scriptZombie.GetCol() != -1 && scriptZombie.IsLive())
                {
                    return true;
                }
            }
        }
        return false;
    }
}
