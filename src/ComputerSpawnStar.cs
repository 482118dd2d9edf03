/*
 * Drops a sun from the sky every 15 seconds, starting 2 seconds after StartSpawnSun. Each sun is
 * taken from the ManagerBullet on the same object, set up as a Computer star and placed at a
 * random x between -4 and 7, at this object's starting height.
 */
using UnityEngine;
using System.Collections;

public class ComputerSpawnStar : MonoBehaviour {

    private TypeHelp typeHelp;

    private ManagerBullet managerBullet;

    private float startY;

	// Use this for initialization
	void Start () {
        managerBullet = gameObject.GetComponent<ManagerBullet>();
        // The coroutine reads managerBullet and startY, so Start must have run before it begins.
        startY = gameObject.transform.position.y;
	}

    public void StartSpawnSun()
    {
        StartCoroutine(SpawnSun());
    }

    IEnumerator SpawnSun()
    {
        yield return new WaitForSeconds(2);
        // Loops until the coroutine is stopped or this object is disabled.
        while (true)
        {
            GameObject sun = managerBullet.GetBullet(typeHelp);
            sun.SetActive(true);
            Star scriptStar = sun.GetComponent<Star>();
            scriptStar.SpawnSun(1, TypeStar.Computer);
            sun.transform.position = new Vector2(Random.Range(-4f, 7f), startY);
            yield return new WaitForSeconds(15);
        }
    }
}
