/*
 * A lobbing shooter. SpawnBullet takes a kernel from the pool and sets it on the launch point.
 * Shoot then throws it using the horizontal distance to the nearest zombie in its row. CanShoot is
 * set only while a zombie is found from tranRayZombie and isShooting is false.
 */
using UnityEngine;

public class KernelPult : GeneralHelp {

	Transform tranKernelPult;
	public Transform tranRayZombie;
	GameObject bullet;
	Rigidbody2D rigidBullet;
	// Use this for initialization
	void Start () {
		tranKernelPult = gameObject.transform;
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
		if (isLive && startShoot) {
			if (raycastZombie.CheckHaveZombie (tranRayZombie.position, row) && isShooting == false) {
				animHelpShooter.SetBool ("CanShoot", true);
			} else {
				animHelpShooter.SetBool ("CanShoot", false);
			}
		} else {
			animHelpShooter.SetBool ("CanShoot", false);
		}
	}

	public override void Shoot() {
		if(startShoot) {
			StartCoroutine(CanShootAgain());
			isShooting = true;
			animHelpShooter.SetBool("CanShoot", false);
			// The nearest zombie is looked up again at fire time, since the one seen by Update may
			// be gone.
			GameObject zombieNearest = raycastZombie.GetZombieNearest(tranRayZombie.position, row);
			if(zombieNearest != null) {
				// Distance is measured from the pult's own position; a zombie 5 units to the right
				// passes 5 to BulletKenel.Shoot.
				float distanceZombieVsKe = zombieNearest.transform.position.x - tranKernelPult.position.x;
				bullet.GetComponent<BulletKenel>().Shoot(distanceZombieVsKe);
				// bullet is cleared only after a throw, so SpawnBullet can load the next kernel;
				// with no zombie, the loaded kernel stays.
				bullet = null;
			}
		}
	}

	public void ShootBullet(){
		Shoot ();
	}

	public void SpawnBullet(){
		// This guard keeps a second SpawnBullet before a throw from taking another kernel.
		if (bullet == null) {
			bullet = managerBullet.GetBullet (typeHelp);
			bullet.SetActive (true);
			bullet.GetComponent<BulletKenel> ().SetInit (row, orderLayout, tranStartShoot[0], tranRayZombie);
		}
	}

	public override void StartWhenHitGround (){
		
	}

	public override void SetTimeEat(float dentaTime) {
		lock (objectLock) {
			timeEatCurrent += dentaTime;
			// As in the other helpers, the flag keeps the slot and drag count from being released
			// twice.
			if (timeEatCurrent > InforItemHelp.TIME_EAT_NOMAR && !isChangeNumberDrag) {
				if (fireBurn != null) {
					Destroy (fireBurn);
				}
				isChangeNumberDrag = true;
				canvasController.ChangeNumbCanDrag (1);
				DragHelp.markSlot.Remove(row + col * SlotManager.NUMB_ROW);
				Destroy(gameObject);
			}
		}
	}
}
