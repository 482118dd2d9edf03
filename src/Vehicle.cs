/*
 * Handles a lane vehicle. The first zombie in its row that touches it starts a drive to the right.
 * Every zombie in that row it touches is set to InforItemHelp.MLZ_DEAD_IMMEDIATELY. Zombies from
 * other rows are ignored.
 */
using UnityEngine;
using System.Collections;

public class Vehicle : MonoBehaviour {

    [Range(0, 4)]
    public int rowStandVehicle;
    private Transform tranVehicle;
    /// <summary>
    /// Ensures the drive coroutine starts only once, however many zombies touch the vehicle.
    /// </summary>
    private bool isFirstTouch;

	// Use this for initialization
	void Start () {
        tranVehicle = gameObject.transform;
        isFirstTouch = true;
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "Zombie")
        {
            int rowZombieTouch = coll.gameObject.GetComponent<GeneralZombie>().GetRow();
            if (rowStandVehicle == rowZombieTouch)
            {
                if (isFirstTouch)
                {
                    isFirstTouch = false;
                    StartCoroutine(AttackZombie());
                }
                coll.gameObject.GetComponent<IlifeZombie>().SetLife(InforItemHelp.MLZ_DEAD_IMMEDIATELY);
            }
        }
    }

    IEnumerator AttackZombie()
    {
        Vector3 target = new Vector3(9,tranVehicle.position.y,0);
        float speed = 10;
        // The exact comparison ends the loop because MoveTowards lands precisely on the target. At
        // 10 units/s, a start at x = -4 takes 1.3 s.
        while (tranVehicle.position != target)
        {
            yield return null;
            tranVehicle.position = Vector3.MoveTowards(tranVehicle.position, target, speed * Time.deltaTime);
        }
        Destroy(gameObject);
    }
}
