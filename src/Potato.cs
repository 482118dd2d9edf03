/*
 * A mine. Once startShoot is set, any Zombie-tagged collider touching it starts Explosion.
 * Explosion beeps, waits 0.67 seconds and spawns its pooled effect, then frees the slot. It passes
 * InforItemHelp.MLZ_POTATO to SetLife on each zombie in the mine's own row and column at that
 * moment. SetTimeEat destroys it once eating passes InforItemHelp.TIME_EAT_NOMAR.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Potato : GeneralHelp {

	ManagerZombie managerZombie;
	AudioSource audioTitTit;
	void Start () {
		Init ();
		managerZombie = manager.GetComponent<ManagerZombie>();
		audioTitTit = gameObject.GetComponent<AudioSource> ();
	}

	public override void Shoot() {
		
	}

	public override void StartWhenHitGround (){
		
	}

	void OnTriggerEnter2D (Collider2D coll) {
		string nameTriggerEnter = coll.gameObject.tag;
		// Each triggering contact starts its own Explosion coroutine.
		if(startShoot && nameTriggerEnter == "Zombie") {
			StartCoroutine (Explosion ());
		}
	}

	IEnumerator Explosion() {
		if(managerMusic.GetSound()){
			audioTitTit.Play();
		}
		yield return new WaitForSeconds (0.67f);
		GameObject effect = managerBullet.GetBullet (typeHelp);
		effect.transform.position = gameObject.transform.position;
		effect.SetActive (true);
		if(managerMusic.GetSound()){
			effect.GetComponent<AudioSource>().Play();
		}
		canvasController.ChangeNumbCanDrag (1);
		DragHelp.markSlot.Remove (row + col * SlotManager.NUMB_ROW);
		// Destroy takes effect at the end of the frame, and nothing below yields, so the damage
		// loop still runs.
		Destroy (gameObject);
		List<GameObject> lsZombies = managerZombie.GetListZombie ();
		for(int a = lsZombies.Count - 1; a >= 0; a--) {
			GeneralZombie generalZombie = lsZombies [a].GetComponent<GeneralZombie> ();
			int rowZombie = generalZombie.GetRow ();
			int colZombie = generalZombie.GetCol ();
			// Only exact row and column matches are hit, so a zombie that has left the cell during
			// the 0.67-second wait escapes.
			if(rowZombie == row && colZombie == col) {
				lsZombies[a].GetComponent<IlifeZombie>().SetLife (InforItemHelp.MLZ_POTATO);
			}
		}
	}

	public override void SetTimeEat(float dentaTime) {
		lock (syncObj) {
			timeEatCurrent += dentaTime;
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
