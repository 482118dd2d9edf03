/*
 * A projectile that spins slowly every frame and, on touching a Zombie- or Shield-tagged collider
 * in its own row, plays its effect at its own position. It then passes
 * InforItemHelp.MLZ_GUN_SHOOTER to the target's SetLife and deactivates itself, so ManagerBullet
 * can hand it out again.
 */
using UnityEngine;

public class Boom : MonoBehaviour {
	public GameObject effect;
	public Transform _Dynamic;
	int row;
	Transform tranBoom;
	// Use this for initialization
	void Start () {
		tranBoom = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Rotate is relative per call, so the spin is 0.5 degrees per frame about z and depends on
		// frame rate.
		tranBoom.Rotate(new Vector3(0, 0, 0.5f));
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
			// row stays 0 until SetRow or InitBoom sets it, and targets in other lanes are ignored
			// even when their colliders overlap.
			if(row == rowZombie) {
				if(new ManagerMusic().GetSound()){
					effect.GetComponent<AudioSource>().Play();
				}
				coll.gameObject.GetComponent<IlifeZombie>().SetLife(InforItemHelp.MLZ_GUN_SHOOTER);
				// Reparenting to _Dynamic before this object is deactivated keeps the effect from
				// being hidden along with the bomb.
				effect.transform.parent = _Dynamic;
				effect.SetActive(true);
				effect.transform.position = gameObject.transform.position;
				gameObject.SetActive(false);
			}
		}
	}

	public void SetRow(int _row) {
		this.row = _row;
	}

	/// <summary>
	/// tranBoom is assigned in Start, so this must run after Start.
	/// </summary>
	public void InitBoom(int _row) {
		this.row = _row;
		for (int i = 0; i < tranBoom.childCount; i++) {
			// Each child particle system draws at (row+1)*30-1; for example, row 2 gives 89.
			tranBoom.GetChild(i).GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = ((row+1) * 30)-1;
		}
	}
}
