using UnityEngine;

/// <summary>
/// script quan ly cac slot
/// </summary>
public class SlotManager : MonoBehaviour {
	//mang chua slot cho player tuong tac
	public GameObject[] row0;
	public GameObject[] row1;
	public GameObject[] row2;
	public GameObject[] row3;
	public GameObject[] row4;
	public GameObject hitGround; // chua object hitgrond

	public static readonly int NUMB_ROW = 5;
	public static readonly int NUMB_COL = 9;

	/// <summary>
	/// lay slot theo hang
	/// </summary>
	/// <param name="row">hang</param>
	/// <returns>mang sloy theo hang</returns>
	public GameObject[] GetRow(int row)
	{
		// Row indices outside 0 to 4 return null rather than throwing, so callers must check for
		// null.
		switch(row)
		{
		case 0:
			return this.row0;
		case 1:
			return this.row1;
		case 2:
			return this.row2;
        case 3:
			return this.row3;
		case 4:
			return this.row4;
		default:
			return null;
		}
	}
	
	public GameObject Get_GO_Slot(int row, int col)
	{
		// A bad row returns null, but a bad col throws because the array index is not checked.
		switch (row)
		{
		case 0:
			return this.row0[col];
		case 1:
			return this.row1[col];
		case 2:
			return this.row2[col];
		case 3:
			return this.row3[col];
		case 4:
			return this.row4[col];
		default:
			return null;
		}
	}
	
	public GameObject GetHitGround()
	{
		return hitGround;
	}
	
	/// <summary>
	/// lay mang slot trai nhat
	/// </summary>
	/// <returns></returns>
	public GameObject[] GetSlotLayout()
	{
		// Takes column 0 of each row, giving the leftmost slot of every lane in row order.
		GameObject[] goLayOut = new GameObject[NUMB_ROW];
		goLayOut[0] = row0[0];
		goLayOut[1] = row1[0];
		goLayOut[2] = row2[0];
		goLayOut[3] = row3[0];
		goLayOut[4] = row4[0];
		return goLayOut;
	}
}
