using UnityEngine;
using System.Collections;

/// <summary>
/// Timed bomb: a clock spins once, then every attacker in the 3x3 cells around the bomb is hit and
/// the bomb frees its slot.
/// </summary>
public class BoomArround : GeneralHelp
{

	public GameObject clock;
	private  Transform tranClock;
	private SpriteRenderer spriteClock;
	private ManagerZombie managerZombie;
	private SpriteRenderer spriteBoom;
	private AudioSource audioExplosion;

	
	void Start ()
	{
		manager = GameObject.FindGameObjectWithTag("Manager");
		managerBullet = manager.GetComponent<ManagerBullet>();
		slotManager = manager.GetComponent<SlotManager>();
		managerZombie = manager.GetComponent<ManagerZombie>();
		canvasController = GameObject.FindGameObjectWithTag("CanvasController").GetComponent<CanvasController>();

		
		spriteBoom = this.gameObject.GetComponent<SpriteRenderer>();
		audioExplosion = this.gameObject.GetComponent<AudioSource>();

		tranClock = clock.transform;
		spriteClock = clock.GetComponent<SpriteRenderer>();//set order layout when having boom
		
	}

	public IEnumerator Explosion()
	{
		float rotate = 0;
		// 360 / 2.5 gives 144 steps with a 0.01 s wait each, so at least about 1.44 s before the
		// blast.
		while (rotate < 360)
		{
			rotate +=  2.5f;
			//lam cai dong ho quay
			tranClock.Rotate( new Vector3(0,0, 2.5f));
			yield return new WaitForSeconds(0.01f);
		}

		audioExplosion.Play();

		StartCoroutine(Explo());

		//get list zombie and check it 
		System.Collections.Generic.List<GameObject> lsZombies = managerZombie.GetListZombie();

		// The blast square is the bomb cell plus or minus one row and column, so up to nine cells;
		// off-grid cells match no attacker.
		int minColCheck = col - 1;
		int maxColCheck = col + 1;
		int minRowCheck = row - 1;
		int maxRowCheck = row + 1;

		//kiem tra xem trong ds zombie xem zombie nào trong pham vi vô nổ thì giết nó

		for (int i  = lsZombies.Count -1 ; i >= 0; i--) {
			GeneralZombie generalZombie = lsZombies[i].GetComponent<GeneralZombie>();
			//minus or increase col and row of boom 
			int rowZombie = generalZombie.GetRow();
			int colZombie = generalZombie.GetCol();

			if (rowZombie >= minRowCheck && rowZombie <= maxRowCheck && 
			    colZombie >= minColCheck && colZombie <= maxColCheck) {
				IlifeZombie lifeZombie = lsZombies[i].GetComponent<IlifeZombie>();
				lifeZombie.SetLife(InforItemHelp.MLZ_BOOM_AROUND);
			}
		}
	}

	/// <summary>
	/// Draws fire on the eight neighbours in a ring, 0.02 s apart, then on the centre, and only
	/// after that frees the slot.
	/// </summary>
	private IEnumerator Explo()
	{
		spriteBoom.sprite = null;

		//generateExplosion
		ExplosionSequence(col -1, row -1);
		yield return new WaitForSeconds(0.02f);

		ExplosionSequence(col -1, row);
		yield return new WaitForSeconds(0.02f);

		ExplosionSequence(col -1, row + 1);
		yield return new WaitForSeconds(0.02f);

		ExplosionSequence(col , row + 1);
		yield return new WaitForSeconds(0.02f);
		
		ExplosionSequence(col + 1, row + 1);
		yield return new WaitForSeconds(0.02f);

		ExplosionSequence(col + 1, row);
		yield return new WaitForSeconds(0.02f);

		ExplosionSequence(col  + 1, row -1);
		yield return new WaitForSeconds(0.02f);

		ExplosionSequence(col , row -1 );
		yield return new WaitForSeconds(0.02f);

		ExplosionSequence(col , row );

		if (fireBurn != null) {
			Destroy(fireBurn);
		}

		//change can drag and delete hashmap drag
		canvasController.ChangeNumbCanDrag(1);
		// The slot key is row + col * NUMB_ROW, the same key DragHelp uses when it adds the
		// helper.
		DragHelp.markSlot.Remove(row + col * SlotManager.NUMB_ROW);
		Destroy(this.gameObject);
	}

	/// <summary>
	/// This function help paint fire after boom
	/// </summary>
	private void ExplosionSequence(int colExplosion, int rowExplosion)
	{
		// Cells outside the grid are skipped, so a bomb on an edge or corner shows fewer flames.
		if (colExplosion >= 0 && colExplosion < SlotManager.NUMB_COL 
		    && rowExplosion >= 0 && rowExplosion < SlotManager.NUMB_ROW)
		{
			//get effect boom
			GameObject effectBoom = managerBullet.GetBullet(typeHelp);
			GameObject slot = slotManager.Get_GO_Slot(rowExplosion, colExplosion);

			//set possition
			effectBoom.transform.position = slot.transform.position;
			
			//enable
			effectBoom.SetActive(true);
		}
	}

	public override void Shoot()
	{
	
	}
	
	public override void StartWhenHitGround()
	{
		//set order layou when there booom 
		spriteClock.sortingOrder = orderLayout + 1;
		StartCoroutine(Explosion());
	}

	public override void SetTimeEat(float dentaTime)
	{
		lock (objectLock)
		{
			timeEatCurrent += dentaTime;
			// isChangeNumberDrag makes sure the drag count goes up and the slot is freed only
			// once, however many bites arrive.
			if (timeEatCurrent  > InforItemHelp.TIME_EAT_NOMAR && !isChangeNumberDrag) {
				isChangeNumberDrag = true;
				//change can drag and delete hashmap drag
				canvasController.ChangeNumbCanDrag(1);
				DragHelp.markSlot.Remove(row + col * SlotManager.NUMB_ROW);
				Destroy(this.gameObject);
			}
		}
	}
}
