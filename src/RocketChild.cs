/*
 * A homing rocket. SetUpStart gives it a row and a target zombie, resets it to its first position
 * and attaches a pooled trail. Each frame it turns toward a point one unit above the target and
 * moves toward that point at 10 units per second. If the target is gone or not live, it bursts
 * into a fragment effect. A Zombie hit in its row passes InforItemHelp.MLZ_SHOOT_SKY to SetLife
 * and leaves an explosion. Either ending hides the trail, calls SetDiactiveParent on the parent
 * and deactivates the rocket.
 */
using UnityEngine;

public class RocketChild : MonoBehaviour {
	
	PoolEffectManager poolEffectManager;
	GameObject smoke;
	int row;
	GameObject zombieToRotate;
	Transform tranRocketChild;
	Vector2 difference;
	float rotateDitance;
	Vector3 posZombieToRotate;
	Vector3 posFirstRun;

	ManagerMusic managerMusic;
	void Awake () {
		tranRocketChild = gameObject.transform;
		// posFirstRun is the world position at creation, and every reuse restarts from it.
		posFirstRun = tranRocketChild.position;
	}

	void Update () {
		if(zombieToRotate == null || !zombieToRotate.GetComponent<GeneralZombie>().IsLive()) {
			GameObject effectRocketFragment = poolEffectManager.GetEffect (TypeEffect.RocketFragment);
			effectRocketFragment.transform.position = tranRocketChild.position;
			effectRocketFragment.SetActive (true);
			smoke.SetActive (false);
			// The parent must carry a RocketParent component, or this call fails.
			tranRocketChild.parent.GetComponent<RocketParent>().SetDiactiveParent();
			gameObject.SetActive (false);
		}else {
			posZombieToRotate = zombieToRotate.transform.position + Vector3.up;
			difference = tranRocketChild.position - posZombieToRotate;
			// Worked example: a target level to the right gives Atan2 of -90 degrees, so with
			// rotation.z at 0 the angle is 360 - (90 + 180) = 90, applied about Vector3.back.
			rotateDitance = 360 - (Mathf.Abs(Mathf.Atan2 (difference.x, difference.y) * Mathf.Rad2Deg) + 180 - tranRocketChild.rotation.z);
			tranRocketChild.rotation = Quaternion.AngleAxis (rotateDitance, Vector3.back);
			// MoveTowards never overshoots, so within 10 * deltaTime the rocket lands exactly on
			// the aim point.
			tranRocketChild.position = Vector2.MoveTowards (tranRocketChild.position, posZombieToRotate, 10 * Time.deltaTime);
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		string nameTriggerEnter = coll.gameObject.tag;
		if(nameTriggerEnter == "Zombie") {
			int rowZombie = coll.gameObject.GetComponent<GeneralZombie>().GetRow();
			if(row == rowZombie) {
				coll.gameObject.GetComponent<IlifeZombie>().SetLife (InforItemHelp.MLZ_SHOOT_SKY);
				GameObject effectRocketExplosion = poolEffectManager.GetEffect(TypeEffect.RocketExplosion);
				effectRocketExplosion.transform.position = tranRocketChild.position;
				effectRocketExplosion.SetActive(true);
				smoke.SetActive(false);
				tranRocketChild.parent.GetComponent<RocketParent>().SetDiactiveParent();
				gameObject.SetActive (false);
			}
		}
	}
	public void SetUpStart(int _row, GameObject zombie) {
		this.row = _row;
		this.zombieToRotate = zombie;
		if(poolEffectManager == null) {
			// The pool manager is found by the Manager tag only on first use.
			poolEffectManager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<PoolEffectManager> ();
		}
		// Awake normally sets tranRocketChild, so the else branch resets a reused rocket to its
		// first position and zero rotation.
		if (tranRocketChild == null) {
			tranRocketChild = gameObject.transform;
		} else {
			tranRocketChild.position = posFirstRun;
			tranRocketChild.rotation = Quaternion.Euler (0, 0, 0);
		}
		smoke = poolEffectManager.GetEffect(TypeEffect.RocketTrail);
		smoke.transform.position = tranRocketChild.position;
		// Parenting the trail makes it follow the flight, and deactivating it on either ending
		// returns it to PoolEffectManager.
		smoke.transform.parent = tranRocketChild;
		smoke.SetActive (true);

	}
}
