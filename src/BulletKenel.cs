/*
 * A lobbed kernel. SetInit holds it kinematically on a launch point, and Shoot releases it with a
 * force scaled by the distance to the target. A Zombie hit in its row passes
 * InforItemHelp.MLZ_KERNEL_PULT to SetLife and leaves both effects behind. While the kernel is
 * active, each frame checks whether rayZombie is gone or no zombie is found from it in its row; in
 * that case it bursts in place. SetInit must run before Update or Shoot, because it caches the
 * transform, rigidbody and sprite renderer.
 */
using UnityEngine;

public class BulletKenel : MonoBehaviour {

	public GameObject pieceExplosion;
	public GameObject effect;
	public Transform rayZombie;

	public static readonly int LIFE_DOWN = 3;

	Transform tranBulletKenel;
	Rigidbody2D rigidBulletKenel;
	SpriteRenderer spriteBulletKenel;
	Transform tranPieceExplosion;
	Transform tranEffect;
	Transform _Dynamic;
	RaycastZombie raycastZombie;
	int rowBulletKenel;
	// Use this for initialization
	void Start () {
		tranEffect = effect.transform;
		tranPieceExplosion = pieceExplosion.transform;
		effect.SetActive (false);
		pieceExplosion.SetActive (false);
		// The tag lookup is done once here, and every explosion is reparented to this transform.
		_Dynamic = GameObject.FindGameObjectWithTag ("_Dynamic").transform;
		raycastZombie = new RaycastZombie ();
	}

	void Update() {
		// The null check on rayZombie comes first, so the raycast never runs without an origin.
		if(rayZombie == null || raycastZombie.GetZombieNearest (rayZombie.position, rowBulletKenel) == null) {
			tranPieceExplosion.parent = _Dynamic;
			pieceExplosion.SetActive(true);
			tranPieceExplosion.position = tranBulletKenel.position;
			gameObject.SetActive (false);
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		string nameTriggerEnter = coll.gameObject.tag;
		if(nameTriggerEnter == "Zombie") {
			int rowZombie = coll.gameObject.GetComponent<GeneralZombie>().GetRow ();
			if(rowBulletKenel == rowZombie) {
				coll.gameObject.GetComponent<IlifeZombie>().SetLife (InforItemHelp.MLZ_KERNEL_PULT);
				tranEffect.parent = _Dynamic;
				tranPieceExplosion.parent = _Dynamic;
				effect.SetActive (true);
				pieceExplosion.SetActive (true);
				tranEffect.position = tranBulletKenel.position;
				tranPieceExplosion.position = tranBulletKenel.position;
				gameObject.SetActive (false);
			}
		}
	}

	public void SetInit(int _row, int order, Transform tranParent, Transform _rayZombie) {
		rowBulletKenel = _row;
		rayZombie = _rayZombie;
		// Components are cached only on the first SetInit; later calls reuse them for the pooled
		// instance.
		if (tranBulletKenel == null) {
			tranBulletKenel = gameObject.transform;
			rigidBulletKenel = gameObject.GetComponent<Rigidbody2D> ();
			spriteBulletKenel = gameObject.GetComponent<SpriteRenderer> ();
		}
		tranBulletKenel.localRotation = Quaternion.Euler (Vector3.zero);
		tranBulletKenel.localScale = new Vector3 (0.78f, 0.78f, 1);
		tranBulletKenel.position = tranParent.position;
		tranBulletKenel.parent = tranParent;
		// Kinematic while parented keeps physics from pulling the kernel off the launch point
		// until Shoot.
		rigidBulletKenel.isKinematic = true;
		spriteBulletKenel.sortingOrder = order;
	}

	public void Shoot(float distanceZombieVsKe) {
		rigidBulletKenel.isKinematic = false;
		tranBulletKenel.parent = null;
		float x;
		// The horizontal component grows with distance under stepped divisors: distance 8 gives
		// 8/11.5 ≈ 0.70, distance 5 gives 5/10.8 ≈ 0.46, and 1 or less (including a negative
		// distance) falls back to 0.1.
		if (distanceZombieVsKe > 6) {
			x = distanceZombieVsKe / 11.5f;
		} else if(distanceZombieVsKe > 4) {
			x = distanceZombieVsKe / 10.8f;
		} else if(distanceZombieVsKe > 1) {
			x = distanceZombieVsKe / 10.2f;
		}else {
			x = 0.1f;
		}
		// The vertical part is fixed at 1, so for distance 8 the force is about (348, 500).
		rigidBulletKenel.AddForce (new Vector2(x, 1.0f) * 500f);
	}
}
