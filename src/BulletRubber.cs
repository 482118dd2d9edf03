/*
 * A straight shot. On touching a Zombie- or Shield-tagged collider in the row set by SetUpStart,
 * it passes InforItemHelp.MLZ_HELP_SHOOTER to SetLife, leaves its particle effect playing at the
 * hit point and deactivates itself.
 */
using UnityEngine;

public class BulletRubber : MonoBehaviour {
	
	public GameObject effect;
	public static readonly int LIFE_DOWN = 1;

	Transform _Dynamic;
	int row;

	void Start () {
		effect.SetActive (false);
		_Dynamic = GameObject.FindGameObjectWithTag ("_Dynamic").transform;
	}

	void OnTriggerEnter2D (Collider2D coll) {
		string nameTriggerEnter = coll.gameObject.tag;
		if(nameTriggerEnter == "Zombie" || nameTriggerEnter == "Shield") {
			int rowZombie;
			if(nameTriggerEnter == "Zombie"){
				rowZombie = coll.gameObject.GetComponent<GeneralZombie>().GetRow();
			}else {
				rowZombie = coll.gameObject.GetComponent<Shield>().GetRow();
			}
			if(row == rowZombie) {
				coll.gameObject.GetComponent<IlifeZombie>().SetLife(InforItemHelp.MLZ_HELP_SHOOTER);
				// The effect is moved to _Dynamic first, so it keeps playing after this bullet is
				// hidden for reuse.
				effect.transform.parent = _Dynamic;
				effect.SetActive (true);
				effect.GetComponent<ParticleSystem>().Play();
				effect.transform.position = gameObject.transform.position;
				gameObject.SetActive (false);
			}
		}
	}

	public void SetUpStart(int _row) {
		this.row = _row;
	}
}
