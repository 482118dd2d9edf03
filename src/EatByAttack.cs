using UnityEngine;
using System.Collections;

/// <summary>
/// an bang tan cong
/// </summary>
public class EatByAttack : MonoBehaviour, IWayZombieEat {

	private Transform tranZombie;
	private Animator animZombie;

	private GeneralZombie generalZombie;
	private IEnumerator enumCounDownTime;

	public GameObject[] effect;

	private int rowZombie;
	private int colZombie;
	private GameObject heplerChecking;//doi tuong dang an

	public Transform tranPositionAttack;

	private PoolEffectManager poolEffectManager;

	void Start () 
	{
		tranZombie = this.gameObject.transform;
		animZombie = this.gameObject.GetComponent<Animator>();
		generalZombie = this.gameObject.GetComponent<GeneralZombie>();

		rowZombie = generalZombie.GetRow();
	}

	/// <summary>
	/// an helphelper
	/// </summary>
	/// <param name="helper"></param>
	public void Eat(GameObject helper)
	{
		//thang an thi se an nguyen cay
		if (heplerChecking != helper)
		{
			heplerChecking = helper;
			generalZombie.SetGoZombie(false);
			animZombie.SetBool("eat", true);

			//lay ra poolManger
			if (poolEffectManager == null)
			{
				poolEffectManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<PoolEffectManager>();
			}

			// Checks three heights, above, level with and below the zombie, against rows row-1,
			// row and row+1, using effect indices 0, 1 and 2.
			StartCoroutine(CheckHaveHelper(tranZombie.position + new Vector3(0, 2, 0), rowZombie - 1, 0));
			StartCoroutine(CheckHaveHelper(tranZombie.position + new Vector3(0, 1, 0), rowZombie, 1));
			StartCoroutine(CheckHaveHelper(tranZombie.position - new Vector3(0, 1, 0), rowZombie + 1, 2));
		}
	}

	/// <summary>
	/// Check doi tuong dang an co truc vowi zombie khong
	/// </summary>
	/// <param name="positionCheck"></param>
	/// <param name="rowCheck"></param>
	/// <param name="indexEffect"></param>
	/// <returns></returns>
	private IEnumerator CheckHaveHelper(Vector3 positionCheck, int rowCheck, int indexEffect)
	{

		GeneralHelp generalHelp = null;
		RaycastHit2D rayFruit = Physics2D.Raycast(positionCheck, Vector2.left, 20, 1 << LayerMask.NameToLayer("Fruit"));
		// neu an 1 helper thi se lien tuc lap di lap lai		
		if (rayFruit.collider != null)
		{
			generalHelp = rayFruit.collider.gameObject.GetComponent<GeneralHelp>();
			int colHelper = generalHelp.GetCol();
			int rowHelper = generalHelp.GetRow();
			colZombie = generalZombie.GetCol();

			//while true khien dung chuong trinh
			while (generalHelp != null)
			{

				// neu doi tuong dang an truc vs hang cua no ( doi tuong an chinh nop)
				if (colHelper == colZombie && rowHelper == rowCheck)
				{
					// effect needs at least four entries; index 3 is the hit on a defender in the
					// zombie's own column and row.
					GameObject effectAttack = GameObject.Instantiate(effect[3], tranPositionAttack.position, Quaternion.identity);
					effectAttack.transform.parent = this.gameObject.transform;
				}
				// neu doi tuong dang an nam cach zombie 1 hoac 2 hang
				else if (colHelper + 1 == colZombie || (colZombie == -1 && colHelper == 8))
				{
					if (rowHelper >= rowCheck - 1 && rowHelper <= rowCheck + 1)
					{
						//cong
						GameObject effectAttack = GameObject.Instantiate(effect[indexEffect], tranPositionAttack.position, Quaternion.identity);
						effectAttack.transform.parent = this.gameObject.transform;
					}
				}
				// Waits 1.5 seconds for the strike, then between 2 and 3 seconds before the next
				// one, while the defender exists.
				yield return new WaitForSeconds(1.5f);
				//truong hop gan dung hop le
				if (generalHelp != null)
				{
					GameObject immuneObject = poolEffectManager.GetEffect(TypeEffect.Poison);
					immuneObject.transform.position = rayFruit.collider.transform.position + new Vector3(0, 0.8f, 0);
					immuneObject.SetActive(true);
					// Each hit passes 2 seconds of eating time to the defender.
					generalHelp.SetTimeEat(2);
				}
				else
				{
					break;
				}
				yield return new WaitForSeconds(Random.Range(2f, 3));
			}

			// khi dung het helper
			animZombie.SetBool("eat", false);
			generalZombie.SetGoZombie(true);
		}
	}
}
