/*
 * A row-clearing bomb. After it hits the ground it waits a second, then sweeps from its own column
 * to the last column. In each cell it spawns a pooled effect and passes InforItemHelp.MLZ_BOOM_ROW
 * to SetLife on every zombie standing in that row and column. It then frees its slot and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExplosionBoomRow : GeneralHelp {

	public GameObject spriteBoom;
	ManagerZombie managerZombie;

	// Use this for initialization
	void Start () {
		Init ();
		managerZombie = manager.GetComponent<ManagerZombie>();
	}

	IEnumerator SpawnEffect() {
		yield return new WaitForSeconds(1f);
		Destroy (spriteBoom.GetComponent<SpriteRenderer> ());
		GameObject[] rows = slotManager.GetRow(row);
		List<GameObject> lsZombies = managerZombie.GetListZombie ();
		// Each column waits 0.02 seconds before the next, so cells are hit one after another, left
		// to right.
		for(int i = col; i < SlotManager.NUMB_COL; i++) {
			GameObject effect = managerBullet.GetBullet (typeHelp);
			effect.transform.position = rows [i].transform.position;
			effect.SetActive (true);
			for(int a = lsZombies.Count - 1; a >= 0; a--) {
				GeneralZombie generalZombie = lsZombies [a].GetComponent<GeneralZombie> ();
				int rowZombie = generalZombie.GetRow ();
				int colZombie = generalZombie.GetCol ();
				if(rowZombie == row && colZombie == i) {
					generalZombie.GetComponent<IlifeZombie>().SetLife (InforItemHelp.MLZ_BOOM_ROW);
				}
			}
			// A zombie that walks into a column after that column was swept is not hit.
			yield return new WaitForSeconds (0.02f);
		}

		if(fireBurn != null) {
			Destroy (fireBurn);
		}
		canvasController.ChangeNumbCanDrag (1);
		// The key row + col * SlotManager.NUMB_ROW is the same slot key the other helpers remove,
		// freeing the cell for another drag.
		DragHelp.markSlot.Remove (row + col * SlotManager.NUMB_ROW);
		Destroy (gameObject);
	}

	public override void Shoot() {
		
	}

	public override void StartWhenHitGround (){
		StartCoroutine (SpawnEffect ());
	}

	public override void SetTimeEat(float dentaTime) {
		
	}

}
