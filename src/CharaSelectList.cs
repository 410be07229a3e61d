/*
 * One component serves three levels of a page, row and chara hierarchy. A chara entry's Start
 * copies the page and row numbers down from its parents and the grid sizes from the page's control
 * center, then derives a 1-based global id and a per-page id.
 */
using UnityEngine;

public class CharaSelectList : MonoBehaviour
{
	public int charaID;
	public int charaIDPerPage;

	[Header("如果是page")]
	public int PageNum;

	public CharaSelectListCtrlCenter TheCharaSelectListCtrlCenter;

	[Header("如果是row")]
	public int RowNum;

	[Header("如果是chara")]
	public int CharaNum;

	private int NumOfPages;
	private int NumOfRows;
	private int NumOfCharasPerRow;

	public CharaSelectList ParentPage;
	public CharaSelectList ParentRow;

	public void Start()
	{
		if (ParentRow != null && ParentRow.ParentPage != null)
		{
			if(ParentRow.ParentPage.TheCharaSelectListCtrlCenter != null)
			{
				NumOfPages = ParentRow.ParentPage.TheCharaSelectListCtrlCenter.NumOfPages;
				NumOfRows = ParentRow.ParentPage.TheCharaSelectListCtrlCenter.NumOfRows;
				NumOfCharasPerRow = ParentRow.ParentPage.TheCharaSelectListCtrlCenter.NumOfCharasPerRow;
			}
			
			// The page number goes into the row first, so the row holds the current value when the
			// next line reads it.
			ParentRow.PageNum = ParentRow.ParentPage.PageNum;
			this.PageNum = ParentRow.PageNum;
			this.RowNum = ParentRow.RowNum;
			// Example: with 3 rows of 4 per page, page 1, row 2 and chara 3 give 1*12 + 2*4 + 3 +
			// 1 = 24, and charaIDPerPage gives 12. Without a control center the sizes stay 0, so
			// both ids become CharaNum + 1.
			charaID = PageNum * (NumOfRows * NumOfCharasPerRow) + RowNum * NumOfCharasPerRow + CharaNum + 1;
			charaIDPerPage = RowNum * NumOfCharasPerRow + CharaNum + 1;
		} 
	}

	
}
