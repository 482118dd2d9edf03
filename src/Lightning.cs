/*
 * An instant-hit shooter. ShootLightning plays the sound and calls Shoot, which instantiates the
 * lightning prefab. When a nearest zombie is found in its row from tranRayZombie, Shoot links the
 * arc between the first launch point and that zombie's bone, then passes 1 to its SetLife. Arming
 * and eating follow the pattern of the other helpers.
 */
using UnityEngine;

public class Lightning : GeneralHelp {

	public Transform tranRayZombie;
	public GameObject prelightning;
	AudioSource audioLightning;
	void Start () {
		Init ();
		audioLightning = gameObject.GetComponent<AudioSource> ();
	}
	
	void Update () {
		if(isLive && startShoot) {
			if(raycastZombie.CheckHaveZombie(tranRayZombie.position, row) && isShooting == false) {
				animHelpShooter.SetBool("CanShoot", true);
			}else {
				animHelpShooter.SetBool("CanShoot", false);
			}
		}else { animHelpShooter.SetBool ("CanShoot", false);}
	}

	public override void Shoot() {
		// A fresh instance is created on every call rather than taken from ManagerBullet.
		GameObject lightning = Instantiate (prelightning);
		StartCoroutine (CanShootAgain ());
		isShooting = true;
		animHelpShooter.SetBool ("CanShoot", false);
		GameObject zombieNearest = raycastZombie.GetZombieNearest (tranRayZombie.position, row);
		if(zombieNearest != null) {
			// The arc is tied to the bone transform instead of the zombie root.
			GameObject bone = zombieNearest.GetComponent<GeneralZombie>().GetBone();
			ArcReactor_Arc arc = lightning.GetComponent<ArcReactor_Arc>();
			arc.shapeTransforms[0] = tranStartShoot[0];
			arc.shapeTransforms[1] = bone.transform;
			// row * 10 + 10 sits one below the row * 10 + 11 used by bullets and rockets; for
			// example, row 3 gives 40.
			arc.sortingOrder = row * 10 + 10;
			zombieNearest.GetComponent<IlifeZombie>().SetLife (1);
		}
	}

	public void ShootLightning(){
		if(managerMusic.GetSound()){
			audioLightning.Play();
		}
		Shoot ();
	}

	public override void StartWhenHitGround (){

	}



	public override void SetTimeEat(float dentaTime) {
		lock (syncObj) {
			timeEatCurrent += dentaTime;
			// Past InforItemHelp.TIME_EAT_NOMAR, the flag ensures the slot and drag count are
			// released once.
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
