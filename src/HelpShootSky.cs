/*
 * A rocket launcher covering its own row and the rows above and below it. Update sets CanShoot
 * when any of three probe points finds a zombie. ActiveRocket readies a pooled rocket
 * kinematically at the launch point, and Shoot detaches it and hands tranRayZombie to
 * RocketParent.Shoot. The probe points are only set once StartWhenHitGround calls SetPosRaycast.
 */
using UnityEngine;

public class HelpShootSky : GeneralHelp {

	public Transform tranRayZombie;
	public GameObject lauchRocket;
	GameObject bullet;

	Rigidbody2D rigidBullet;
	Vector3 posRayZombie;
	protected RaycastHit2D[] rayZombieRowUp;
	protected RaycastHit2D[] rayZombieRowDown;

	Vector3 posRayRowUp;
	Vector3 posRayRowCurrent;
	Vector3 posRayRowDown;

	AudioSource audioRocketFly;

	void Start () {
		Init ();
		audioRocketFly = gameObject.GetComponent<AudioSource> ();
	}

	void Update () {
		if(isLive && startShoot) {
			// Unlike the single-row helpers, a zombie one lane up (row - 1) or down (row + 1) also
			// arms the shot.
			if(raycastZombie.CheckHaveZombie(posRayRowCurrent, row)
				|| raycastZombie.CheckHaveZombie(posRayRowUp, row - 1)
				|| raycastZombie.CheckHaveZombie(posRayRowDown, row + 1)) {
				// Only arming waits on isShooting; with no target, the else branch still clears
				// the flag.
				if(isShooting == false){
					animHelpShooter.SetBool("CanShoot", true);
				}
			}else {
				animHelpShooter.SetBool("CanShoot", false);
			}
		}else { animHelpShooter.SetBool ("CanShoot", false);}
	}

	public override void Shoot() {
		if (startShoot) {
			StartCoroutine (CanShootAgain ());
			isShooting = true;
			animHelpShooter.SetBool ("CanShoot", false);
			bullet.transform.parent = null;
			bullet.GetComponent<RocketParent> ().Shoot (tranRayZombie);
			bullet = null;        // If No set null, New rocket have same bullet
		}
	}

	public void ActiveRocket(){
		// An unfired rocket is reused, so repeated calls do not pull several from the pool.
		if (bullet == null) {
			bullet = managerBullet.GetBullet (typeHelp);
		}
		bullet.SetActive (true);
		bullet.GetComponent<RocketParent> ().SetupStartRocket (row);
		rigidBullet = bullet.GetComponent<Rigidbody2D> ();
		// Kinematic holds the rocket on the launch point until RocketParent takes over.
		rigidBullet.isKinematic = true;
		bullet.transform.position = tranStartShoot [0].position;
		// Sorting order row * 10 + 11; for example, row 2 draws at 31.
		bullet.GetComponent<SpriteRenderer> ().sortingOrder = row * 10 + 11;
		if (managerMusic.GetSound ()) {
			audioRocketFly.Play ();
		}
		lauchRocket.SetActive (true);
	}

	public void ShootBullet(){
		Shoot ();
	}

	public override void StartWhenHitGround (){
		SetPosRaycast ();
	}

	/// <summary>
	/// Probe points are fixed once from tranRayZombie when StartWhenHitGround runs, and stay fixed
	/// afterwards.
	/// </summary>
	void SetPosRaycast() {
		posRayRowCurrent = tranRayZombie.position;
		// The up and down probes sit 1.1 units above and below the current-row probe.
		posRayRowUp = tranRayZombie.position + new Vector3 (0, 1.1f, 0);
		posRayRowDown = tranRayZombie.position - new Vector3 (0, 1.1f, 0);
	}

	public override void SetTimeEat(float dentaTime) {
		lock (objectLock) {
			timeEatCurrent += dentaTime;
			// Same eating rule as the other helpers: the flag keeps the slot and drag count from
			// being released twice.
			if (timeEatCurrent > InforItemHelp.TIME_EAT_NOMAR && !isChangeNumberDrag) {
				if (fireBurn != null) {
					Destroy (fireBurn);
				}
				isChangeNumberDrag = true;
				canvasController.ChangeNumbCanDrag (1);
				DragHelp.markSlot.Remove (row + col * SlotManager.NUMB_ROW);
				Destroy (gameObject);
			}
		}
	}
}
