/*
 * On touching a collider tagged Zombie or Shield, deals fire damage through IlifeZombie, shows the
 * preloaded effect at the hit point and hides itself.
 */
using UnityEngine;

public class BulletFire : MonoBehaviour {

	public GameObject effect;

	void Start () {
		effect.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		string tagHit = coll.gameObject.tag;
		if (tagHit == "Zombie" || tagHit == "Shield") {
			coll.gameObject.GetComponent<IlifeZombie>().SetLife(InforItemHelp.MLZ_FIRE_SHOOTER);
			effect.SetActive(true);
			effect.transform.position = this.gameObject.transform.position;
			this.gameObject.SetActive(false);
		}
	}
}
