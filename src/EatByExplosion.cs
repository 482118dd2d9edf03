/*
 * Halts any coroutines on a sunflower or twin sunflower helper, then sets this zombie's life to a
 * fixed value.
 */
using UnityEngine;

/// <summary>
/// phuong thuc an no
/// </summary>
public class EatByExplosion : MonoBehaviour, IWayZombieEat {

	public void Eat(GameObject helper)
	{
		GeneralHelp genHelp = helper.GetComponent<GeneralHelp>();
		if (genHelp.typeHelp == TypeHelp.Sunflower || genHelp.typeHelp == TypeHelp.TwinSunflower)
		{
			genHelp.StopAllCoroutines();
		}
		this.gameObject.GetComponent<IlifeZombie>().SetLife(InforItemHelp.MLZ_ZOMBIE_DARE);
	}
}
