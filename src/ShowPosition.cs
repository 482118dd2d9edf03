using UnityEngine;

/// <summary>
/// script hien thi slot cua player
/// </summary>
public class ShowPosition : MonoBehaviour {

	public GameObject[] showH; // doi tuong se an
	public GameObject[] showV;// //doi tuong hien len
	
	/// <summary>
	/// xoa hien thi
	/// </summary>
	public void DeleteShow()
	{
		// Hides every highlight, whatever colour ShowPos last set.
		for (int i = 0; i < showH.Length; i++)
		{
			showH[i].SetActive(false);
		}
		for (int i = 0; i < showV.Length; i++)
		{
			showV[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// hien thi slot
	/// </summary>
	/// <param name="row"> hanh</param>
	/// <param name="col">cot</param>
	/// <param name="typeShow">kieu hien thi (trang vella trang thai khong the hien thi)</param>
	public void ShowPos(int row, int col, TypeShow typeShow)
	{
		// Any value other than White draws red, so red covers every non-white case.
		if (typeShow == TypeShow.White)
		{
			showV[row].GetComponent<SpriteRenderer>().color = Color.white;
			showH[col].GetComponent<SpriteRenderer>().color = Color.white;
		}
		else
		{
			showV[row].GetComponent<SpriteRenderer>().color = Color.red;
			showH[col].GetComponent<SpriteRenderer>().color = Color.red;
		}
		// showV is indexed by row and showH by column, so row must lie below showV.Length and col
		// below showH.Length.
		showV[row].SetActive(true);
		showH[col].SetActive(true);
	}
}
