using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// duong zombie bang bay khi die
/// </summary>
public class FlySky : MonoBehaviour, IWayZombieDie {

	protected IList<GameObject> lsBody;
	private float yStopFalling; // toa do de body delete
	public Transform root; // cap 1 body bang bay

	void Start () 
	{
		lsBody = new List<GameObject>();
		RecursiveBody(root);
	}

	/// <summary>
	/// die khi bi vat chat tac dong
	/// </summary>
	public void Die()
	{
			// Parts are unparented first so each falls on its own and not with the zombie.
			for (int i = 0; i < lsBody.Count; i++)
			{
				if (lsBody[i] != null)
				{
					lsBody[i].transform.parent = null;
					StartCoroutine(Fall(lsBody[i]));
				}
			}
	}

	/// <summary>
	/// for death khi animaton nho
	/// </summary>
	/// <param name="body"></param>
	public void Falling(GameObject body)
	{
		// Removed from the list so a later Die does not start a second fall on the same part.
		lsBody.Remove(body);
		StartCoroutine(Fall(body));
	}

	/// <summary>
	///  hem trong suoc luong di chuyen khi bi thu hut
	/// </summary>
	/// <param name="root"></param>
	/// <returns></returns>
	public IEnumerator Fall(GameObject root)
	{
		// Spin starts from the z scale and grows by 0.1 degree each frame, so the spin speeds up
		// as the part falls.
		float rotate = transform.localScale.z;
		Transform tranGO_Falling = root.transform;
		Rigidbody2D rigidGO_Falling = root.AddComponent<Rigidbody2D>();
		rigidGO_Falling.AddForce(new Vector2(Random.Range(0f, 2f), Random.Range(5f, 7f)), ForceMode2D.Impulse);
		while (true)
		{
			// Stops when the part drops below the height of the part tagged "StopFalling"; with no
			// such part the limit stays 0.
			if (tranGO_Falling.position.y < yStopFalling)
			{
				rigidGO_Falling.isKinematic = true;
				rigidGO_Falling.velocity = Vector2.zero;
				break;
			}
			rotate += 0.1f;
			tranGO_Falling.Rotate(new Vector3(0, 0, rotate));
			yield return 0;
		}
		StartCoroutine(Fade(root));
	}

	/// <summary>
	/// hieu ung hem bien mat
	/// </summary>
	/// <param name="gofade"></param>
	/// <returns></returns>
	private IEnumerator Fade(GameObject gofade)
	{
		SpriteRenderer sprite = gofade.GetComponent<SpriteRenderer>();
		float fade = 1f;
		// Alpha falls by 0.05 every 0.15 seconds, about 19 steps or close to 3 seconds, before the
		// part is destroyed.
		while (fade - 0.05f > 0)
		{
			fade -= 0.05f;
			sprite.color = new Color(1, 1, 1, fade);
			yield return new WaitForSeconds(0.15f);
		}
		Destroy(gofade);
	}

	/// <summary>
	/// dem so luong cua to
	/// </summary>
	/// <param name="tranCheck"></param>
	protected void RecursiveBody(Transform tranCheck)
	{
		// A leaf counts only if it has a SpriteRenderer.
		if (tranCheck.childCount == 0)
		{
			SpriteRenderer isHave = tranCheck.gameObject.GetComponent<SpriteRenderer>();
			if (isHave != null)
			{
				lsBody.Add(tranCheck.gameObject);
				if (tranCheck.gameObject.tag == "StopFalling")
				{
					yStopFalling = tranCheck.position.y;
				}
			}
			return;
		}
		for (int i = 0; i < tranCheck.childCount; i++)
		{
			//kiem tra dung 1 body co spine hay khong
			SpriteRenderer isSpine = tranCheck.GetComponent<SpriteRenderer>();
			if (isSpine != null)
			{
				lsBody.Add(tranCheck.gameObject);
				return;
			}
			RecursiveBody(tranCheck.GetChild(i));
		}
	}
}
