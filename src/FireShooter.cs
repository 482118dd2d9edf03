using UnityEngine;

/// <summary>
/// Shoots fire along its own row while an attacker is within 4 units ahead of it.
/// </summary>
public class FireShooter : GeneralHelp {

	private GameObject bullet;
	private ParticleSystem particleBullet;
	private Renderer renderBullet;

	private AudioSource audioFire;
	// Use this for initialization
	void Start () {
		//init music
		audioFire = this.gameObject.GetComponent<AudioSource>();


		base.Init();
	}
	
	// Update is called once per frame
	void Update () {
		if (isLive && startShoot) {
			//check zombie in
			bool haveZombie = raycastZombie.CheckHaveZombie(tranStartShoot[0].position, row, 4f);
			if (haveZombie)
			{
				animHelpShooter.SetBool("CanShoot", true);
			} else {
				animHelpShooter.SetBool("CanShoot", false);
			}
		} else {
			animHelpShooter.SetBool("CanShoot", false);
		}
	}
	
	public override void Shoot()
	{
		if (startShoot) {
			//get bullet can shoot
			if (bullet == null) {
				bullet = managerBullet.GetBullet(typeHelp);
				bullet.transform.position = tranStartShoot[0].position;
				particleBullet = bullet.GetComponent<ParticleSystem>();
				renderBullet = particleBullet.GetComponent<Renderer>();
			} 
			//music
			if (managerMusic.GetSound()) {
				audioFire.Play();
			}

			// Same per-row spacing as the helper order, one below that row's top, so the fire
			// draws over the row.
			renderBullet.sortingOrder = (row + 1) * 30 - 1;
			particleBullet.Play();
		}
	}

	/// <summary>
	/// When particle hit zombie everythink is fire go
	/// </summary>
	public void ShootInTriggerAnim()
	{

		// Damages every attacker in the 4-unit ray that is also in this helper's row, because the
		// ray can pass colliders from other rows.
		rayZombie = Physics2D.RaycastAll(tranStartShoot[0].position, Vector2.right, 4f, 1 << LayerMask.NameToLayer("Zombie"));
		for (int i = 0 ; i < rayZombie.Length; i ++) {
			GameObject zombie = rayZombie[i].collider.gameObject;
			if (row == zombie.GetComponent<GeneralZombie>().GetRow()) {
				zombie.GetComponent<IlifeZombie>().SetLife(InforItemHelp.MLZ_FIRE_SHOOTER);
			}
		}

		//notice
		Shoot();
	}
	
	public override void StartWhenHitGround()
	{
	}
	
	/// <summary>
	/// when tiem is out of drag
	/// </summary>
	/// <param name="dentaTime">Den T time.</param>
	public override void SetTimeEat(float dentaTime)
	{
		lock (objectLock)
		{
			timeEatCurrent += dentaTime;

			// The flag makes sure the drag is returned and the slot freed only once.
			if (timeEatCurrent  > InforItemHelp.TIME_EAT_NOMAR && ! isChangeNumberDrag) {
				//destroy
				if (fireBurn != null) {
					Destroy(fireBurn);
				}
				isChangeNumberDrag = true;
				//change can drag and delete hashmap drag
				canvasController.ChangeNumbCanDrag(1);
				DragHelp.markSlot.Remove(row + col * SlotManager.NUMB_ROW);
				//destroy object
				Destroy(this.gameObject);
			}
		}
	}
}
