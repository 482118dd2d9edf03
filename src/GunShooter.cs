/*
 * A shooter that sets the animator's CanShoot while a zombie is found ahead in its row and
 * isShooting is false. Shoot, also reached through ShootInTrigger, fires a pooled Boom rightward
 * at speed 8. SetTimeEat adds up eating time and, past InforItemHelp.TIME_EAT_NOMAR, frees the
 * slot and destroys the shooter.
 */
using UnityEngine;

public class GunShooter : GeneralHelp {

	private AudioSource audioShoot;

	// Use this for initialization
	void Start () {
		Init ();
		audioShoot = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isLive && startShoot) {
			if(raycastZombie.CheckHaveZombie(tranStartShoot[0].position, row) && isShooting == false) {
				animHelpShooter.SetBool("CanShoot", true);
			}else {
				animHelpShooter.SetBool("CanShoot", false);
			}
		}else { animHelpShooter.SetBool ("CanShoot", false);}
	}

	public override void Shoot() {
		if(startShoot) {
			if(managerMusic.GetSound()){
				audioShoot.Play();
			}
			StartCoroutine(CanShootAgain());
			// While isShooting is true, Update keeps CanShoot off.
			isShooting = true;
			animHelpShooter.SetBool("CanShoot", false);
			GameObject bullet = managerBullet.GetBullet(typeHelp);
			bullet.transform.position = tranStartShoot[0].position;
			bullet.SetActive(true);
			// The row must be set on every reuse, because Boom ignores hits outside it.
			bullet.GetComponent<Boom>().SetRow(row);
			bullet.GetComponent<Rigidbody2D>().velocity = Vector3.right * 8;
		}
	}

	public void ShootInTrigger() {
		Shoot();
	}

	public override void StartWhenHitGround (){
		
	}

	public override void SetTimeEat(float dentaTime) {
		lock (objectLock) {
			timeEatCurrent += dentaTime;
			// isChangeNumberDrag stops a second release of the drag count and slot if more time
			// arrives before Destroy takes effect at frame end.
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
