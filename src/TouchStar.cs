using UnityEngine;

/// <summary>
/// script cham vao star
/// </summary>
public class TouchStar : MonoBehaviour {

	void FixedUpdate () {
		//	dit 1 tia tu tran vao man hinh
		RaycastHit2D ray = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 1f, 1 << LayerMask.NameToLayer("Star"));
		// khi cu tia cham vao star thi chay ham MoveOverStar
		if (ray.collider != null )
		{
			// Every collider on the "Star" layer must carry a Star component.
			ray.collider.gameObject.GetComponent<Star>().MoveOverStar();
		}
	}
}
