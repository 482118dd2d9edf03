/*
 * A multi-barrel shooter. While a zombie is found ahead in its row from the first launch point and
 * isShooting is false, it sets CanShoot. Shoot starts ShootSeq, which fires one BulletRubber per
 * tranStartShoot entry. SetTimeEat destroys it and frees its slot once eating time passes
 * InforItemHelp.TIME_EAT_NOMAR.
 */
using UnityEngine;
using System.Collections;

public class HelpShooter : GeneralHelp {

	private AudioSource audioLauchBullet;
	// Use this for initialization
	void Start () {
		Init ();
		audioLauchBullet = gameObject.GetComponent<AudioSource>();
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
				audioLauchBullet.Play();
			}
			StartCoroutine (CanShootAgain());
			isShooting = true;
			animHelpShooter.SetBool ("CanShoot", false);
			StartCoroutine(ShootSeq());
		}
	}

	IEnumerator ShootSeq(){
		GameObject bullet = null;
		// yield return 0 waits one frame per launch point, so three launch points fire on three
		// consecutive frames.
		for(int i = 0; i < tranStartShoot.Length; i++) {
			bullet = managerBullet.GetBullet (typeHelp);
			bullet.transform.position = tranStartShoot[i].position;
			bullet.SetActive (true);
			// For example, row 1 gives sorting order 21.
			bullet.GetComponent<SpriteRenderer> ().sortingOrder = row * 10 + 11;
			// The row must be stamped on every pooled bullet, because BulletRubber only damages
			// targets in that row.
			bullet.GetComponent<BulletRubber> ().SetUpStart (row);
			bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 300);
			yield return 0;
		}
	}

	public override void StartWhenHitGround (){

	}

	public override void SetTimeEat(float dentaTime) {
		lock (syncObj) {
			timeEatCurrent += dentaTime;
			// Past the limit, the flag ensures the drag count and slot are released only once
			// before Destroy takes effect.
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
