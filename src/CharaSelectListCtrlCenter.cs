/*
 * Holds the grid dimensions that chara entries read. Start sets isAB from the parent GameCtrl's
 * Platform: true for 1, false for 2, and unchanged for any other value.
 */
using UnityEngine;

public class CharaSelectListCtrlCenter : MonoBehaviour
{
	public GameCtrl ParentGameCtrl;

	public bool isAB;

	public bool isGameStarted;

    public int NumOfPages;
    public int NumOfRows;
    public int NumOfCharasPerRow;

    public void Start()
	{
		if (ParentGameCtrl != null)
		{
			if(ParentGameCtrl.Platform == 1)
			{
				isAB = true;
			}else if (ParentGameCtrl.Platform == 2)
			{
				isAB = false;
			}
		}
	}
}
