/*
 * One slot in the character grid. At start it makes its list entry and the control center
 * initialize, so it can read its charaID and find the GameCtrl. Each physics step it refreshes its
 * icon from GameCtrl.CharaIconList. AddChara writes the id, icon, play mode and com level into the
 * chosen team's arrays at the current slot index, moves the cursor here and plays clip 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleCharaSelect : MonoBehaviour
{
    public int charaID;
    public CharaSelectList TheCharaSelectList;
    public GameCtrl GameController;

    public GameObject charaIcon;
    public Image icon;

    void Start()
    {
        // Runs the list entry's Start directly, because Unity does not fix Start order between
        // objects and charaID must be computed before it is read below.
        CharaListStart();
        if (TheCharaSelectList != null)
        {
            // ParentRow must be assigned here, since it is dereferenced without a null check.
            if(TheCharaSelectList.ParentRow.ParentPage != null && TheCharaSelectList.ParentRow.ParentPage.TheCharaSelectListCtrlCenter != null)
            {
                TheCharaSelectList.ParentRow.ParentPage.TheCharaSelectListCtrlCenter.Start();
            }   
            
            charaID = TheCharaSelectList.charaID;
        }
    }
    void FixedUpdate()
    {
        GetIcon();
        if(TheCharaSelectList != null && GameController != null)
        {
            // charaID from CharaSelectList starts at 1, so CharaIconList must be longer than the
            // highest id. GetIcon runs before this assignment, so the sprite catches up one step
            // after charaIcon changes.
            charaIcon = GameController.CharaIconList[charaID];
        }
        
    }

    public void CharaListStart()
    {
        if (TheCharaSelectList != null)
        {
            TheCharaSelectList.Start();
            if(TheCharaSelectList.ParentRow.ParentPage.TheCharaSelectListCtrlCenter != null)
            {
                GameController = TheCharaSelectList.ParentRow.ParentPage.TheCharaSelectListCtrlCenter.ParentGameCtrl;
            }
        }
    }

    public void GetIcon()
    {
        if(charaIcon != null)
        {
            // The icon object must carry a CharaIconCtrlCenter.
            icon.sprite = charaIcon.GetComponent<CharaIconCtrlCenter>().HeadIconImage;
        }
    }

    public void AddChara()
    {
        if (GameController != null)
        {
            // tmpSelectCharaNum is the array index, and the check allows it to equal
            // maxCharaNumPerTeam, so each team array needs at least maxCharaNumPerTeam+1 entries.
            if (GameController.tmpSelectCharaNum <= GameController.maxCharaNumPerTeam)
            {
                // tmpTeam 1 to 4 picks which set of four parallel arrays receives this slot; any
                // other value writes nothing, but the cursor move and sound below still happen.
                if (GameController.tmpTeam == 1)
                {
                    GameController.CharaIDTeam1[GameController.tmpSelectCharaNum] = charaID;
                    GameController.CharaIconBeenSelectedTeam1[GameController.tmpSelectCharaNum] = charaIcon;
                    GameController.CharaBeenSelectedTeam1PlayMode[GameController.tmpSelectCharaNum] = GameController.tmpPlayMode;
                    GameController.CharaBeenSelectedTeam1ComLevel[GameController.tmpSelectCharaNum] = GameController.tmpComLevel;
                }
                else if (GameController.tmpTeam == 2)
                {
                    GameController.CharaIDTeam2[GameController.tmpSelectCharaNum] = charaID;
                    GameController.CharaIconBeenSelectedTeam2[GameController.tmpSelectCharaNum] = charaIcon;
                    GameController.CharaBeenSelectedTeam2PlayMode[GameController.tmpSelectCharaNum] = GameController.tmpPlayMode;
                    GameController.CharaBeenSelectedTeam2ComLevel[GameController.tmpSelectCharaNum] = GameController.tmpComLevel;
                }
                else if (GameController.tmpTeam == 3)
                {
                    GameController.CharaIDTeam3[GameController.tmpSelectCharaNum] = charaID;
                    GameController.CharaIconBeenSelectedTeam3[GameController.tmpSelectCharaNum] = charaIcon;
                    GameController.CharaBeenSelectedTeam3PlayMode[GameController.tmpSelectCharaNum] = GameController.tmpPlayMode;
                    GameController.CharaBeenSelectedTeam3ComLevel[GameController.tmpSelectCharaNum] = GameController.tmpComLevel;
                }
                else if (GameController.tmpTeam == 4)
                {
                    GameController.CharaIDTeam4[GameController.tmpSelectCharaNum] = charaID;
                    GameController.CharaIconBeenSelectedTeam4[GameController.tmpSelectCharaNum] = charaIcon;
                    GameController.CharaBeenSelectedTeam4PlayMode[GameController.tmpSelectCharaNum] = GameController.tmpPlayMode;
                    GameController.CharaBeenSelectedTeam4ComLevel[GameController.tmpSelectCharaNum] = GameController.tmpComLevel;
                }
            }
        }

        if(GameController != null && GameController.CharaGuangBiao != null)
        {
            // The cursor takes this slot's x and y, and its z becomes 0.
            GameController.CharaGuangBiao.position = new Vector2(this.transform.position.x, this.transform.position.y);
        }

        if (GameController != null && GameController.GameCtrlAdClip[0] != null)
        {
            GameController.PlayAudioClip(0);
        }
	}
}
