/*
 * Drives a Unity match from setup to play. The map panel picks and instantiates a map, and the
 * character panel edits per-team slot settings through keyboard buttons while its icons, name,
 * portraits and grade refresh every frame. StartGame then spawns the chosen characters. The four
 * teams live in parallel field groups indexed by slot 0 to 3, and the spawn coroutine, the
 * camera-target choice and the kill tally all walk those same slots. FinishSelectMap must place
 * the map before StartGame, because spawning reads the map's team positions and spawns nothing
 * without it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameCtrl : MonoBehaviour
{
    /// <summary>
    /// Read by ModeNameCtrl and by the spawn coroutine, where only 1 and 2 turn character IDs into
    /// prefabs. Start overwrites whatever the inspector holds with 1.
    /// </summary>
    [Header("平台 1Windows 2Android 3ios")]
    public int Platform;
    
    [Header("列表")]
    public GameObject[] CharaIconList;
    /// <summary>
    /// Prefab table indexed by character ID. The spawn coroutine reads
    /// CharaList[CharaIDTeamN[slot]], so every ID stored in the team ID arrays must be below this
    /// array's length.
    /// </summary>
    public GameObject[] CharaList;

    [Header("BasicPart")]
    public int GameMode;
    public string ModeName;
    /// <summary>
    /// Copied into each character as it spawns. Being a bool it is copied by value, so toggling it
    /// later with SwitchCDSet leaves characters already in the scene unchanged.
    /// </summary>
    public bool UnlimitedFire;
    public Text CDSet_text;
    /// <summary>
    /// Hidden by StartGame as spawning begins.
    /// </summary>
    public GameObject CanvasSelectUI;
    public GameObject SelectMap;
    /// <summary>
    /// FinishSelectMap turns SelectMap off and this panel on, and Update reads selection keys only
    /// while this panel is active in the hierarchy.
    /// </summary>
    public GameObject SelectChara;

    public CameraFollow TargetCameraFollow;
    /// <summary>
    /// Team (1 to 4) and slot index whose spawned character the camera follows; a team value
    /// outside 1 to 4 makes SetCameraFollowTarget pick nothing.
    /// </summary>
    public int cameraFollowTeam;
    public int cameraFollowCharaNum;

    /// <summary>
    /// Found by tag in Start; StartGame sets its isPause flag.
    /// </summary>
    public MainBgmCtrl TheMainBgmCtrl;


    [Space]
    [Header("SelectMapPart")]
    public MapCtrl TheMapCtrl;
    /// <summary>
    /// Map prefab chosen in the map panel. FinishSelectMap and AddMapToScene leave the map
    /// untouched while this is null.
    /// </summary>
    public MapCtrl SelectedMapCtrl;
    /// <summary>
    /// Parent transform for the instantiated map.
    /// </summary>
    public GameObject AddedMap;

    public Transform MapGuangBiao;

    [Space]
    [Header("SelectCharaPart")]
    public CharaSelectListCtrlCenter TheCharaSelectListCtrlCenter;

    public AudioSource GameCtrlAd;
    /// <summary>
    /// Index 0 is the click played by page, team, play-mode, level and fire toggles. Index 1 is
    /// played by cursor moves, map confirm and StartGame. Callers read both indices, so the array
    /// needs at least two entries, although either entry may be null to stay silent.
    /// </summary>
    public AudioClip[] GameCtrlAdClip;

    /// <summary>
    /// Status text set while the spawn coroutine resolves prefabs.
    /// </summary>
    public Text debugInfo;

    /// <summary>
    /// Highest valid page index, not a page count. Paging wraps to it and SelectPageCtrl loops up
    /// to it inclusively, so SelectPageChara needs selectPageNumChara + 1 entries; with 2, pages 0,
    /// 1 and 2 exist.
    /// </summary>
    public int selectPageNumChara;
    public int selectPageChara;
    public GameObject[] SelectPageChara;

    /// <summary>
    /// Cursor slot in the character panel, from 0 to SelectCharaPos.Length - 1. It also indexes the
    /// current team's CharaIconBeenSelected array, so that array must be at least as long as
    /// SelectCharaPos.
    /// </summary>
    public int tmpSelectCharaNum;
    /// <summary>
    /// Team shown in the panel, cycled from 1 to maxTeamNum. Values outside 1 to 4 make the icon,
    /// name and portrait refresh do nothing.
    /// </summary>
    public int tmpTeam;
    public Text tmpTeamText;
    /// <summary>
    /// Cycled 0 to 3 by the E key; ShowTmpPlayModeText labels each value.
    /// </summary>
    public int tmpPlayMode;
    public Text tmpPlayModeText;
    /// <summary>
    /// Cycled 1 to 4 by the R key.
    /// </summary>
    public int tmpComLevel;
    public Text tmpComLevelText;

    /// <summary>
    /// Cursor anchor per slot; only their x and y are copied to the cursor.
    /// </summary>
    public Transform[] SelectCharaPos;
    /// <summary>
    /// Exactly four entries are read, one per slot.
    /// </summary>
    public Image[] SelectCharaIcon;
    public Text SelectCharaName;
    public Image SelectCharaLiHui;
    public Image SelectCharaXiaoLiHui;
    /// <summary>
    /// Grade sprites indexed by CharaDengji - 1, so grades must run from 1 up to this pool's
    /// length.
    /// </summary>
    public Image[] SelectCharaDengJiPool;
    public Image SelectCharaDengJi;
    /// <summary>
    /// Its sprite is the placeholder shown for empty slots.
    /// </summary>
    public Image UI_NONE;
    /// <summary>
    /// Cursor moved onto the SelectCharaPos anchors.
    /// </summary>
    public Transform SelectCharaGuangBiao;
    public Transform CharaGuangBiao;
    /// <summary>
    /// Parent transform for every spawned character.
    /// </summary>
    public GameObject AddedCharacters;
    /// <summary>
    /// Upper bound of ChangeTmpTeam's cycle; only teams 1 to 4 have field groups below.
    /// </summary>
    public int maxTeamNum;
    public int maxCharaNumPerTeam;

    [Header("Team1")]
    public int[] CharaIDTeam1;
    public GameObject[] CharaIconBeenSelectedTeam1;
    /// <summary>
    /// Prefabs to spawn. On platforms 1 and 2 the coroutine overwrites the entry for each slot
    /// whose icon is set, while slots without an icon keep their entry and still spawn if it is
    /// non-null.
    /// </summary>
    public GameObject[] CharaBeenSelectedTeam1;
    /// <summary>
    /// Copied into playMode of the spawned character; CharaBeenSelectedTeam1ComLevel likewise feeds
    /// comLevel.
    /// </summary>
    public int[] CharaBeenSelectedTeam1PlayMode;
    public int[] CharaBeenSelectedTeam1ComLevel;
    /// <summary>
    /// Spawned instances, with CharaCenterInSceneTeam1 caching their CharaCtrlCenter for
    /// KillNumCtrl to read each frame.
    /// </summary>
    public GameObject[] CharaInSceneTeam1;
    public CharaCtrlCenter[] CharaCenterInSceneTeam1;
    /// <summary>
    /// Per-slot mirrors of killNum and deathNum, rewritten every frame by KillNumCtrl; empty slots
    /// read 0.
    /// </summary>
    public int[] CharaInSceneTeam1KillNum;
    public int[] CharaInSceneTeam1DeathNum;
    /// <summary>
    /// Sum of the four kill slots, recomputed every frame.
    /// </summary>
    public int CharaInSceneTeam1KillNumSum;

    [Header("Team2")]
    public int[] CharaIDTeam2;
    public GameObject[] CharaIconBeenSelectedTeam2;
    public GameObject[] CharaBeenSelectedTeam2;
    public int[] CharaBeenSelectedTeam2PlayMode;
    public int[] CharaBeenSelectedTeam2ComLevel;
    public GameObject[] CharaInSceneTeam2;
    public CharaCtrlCenter[] CharaCenterInSceneTeam2;
    public int[] CharaInSceneTeam2KillNum;
    public int[] CharaInSceneTeam2DeathNum;
    public int CharaInSceneTeam2KillNumSum;


    [Header("Team3")]
    public int[] CharaIDTeam3;
    public GameObject[] CharaIconBeenSelectedTeam3;
    public GameObject[] CharaBeenSelectedTeam3;
    public int[] CharaBeenSelectedTeam3PlayMode;
    public int[] CharaBeenSelectedTeam3ComLevel;
    public GameObject[] CharaInSceneTeam3;
    public CharaCtrlCenter[] CharaCenterInSceneTeam3;
    public int[] CharaInSceneTeam3KillNum;
    public int[] CharaInSceneTeam3DeathNum;
    public int CharaInSceneTeam3KillNumSum;

    [Header("Team4")]
    public int[] CharaIDTeam4;

    public GameObject[] CharaIconBeenSelectedTeam4;
    public GameObject[] CharaBeenSelectedTeam4;
    public int[] CharaBeenSelectedTeam4PlayMode;
    public int[] CharaBeenSelectedTeam4ComLevel;
    public GameObject[] CharaInSceneTeam4;
    public CharaCtrlCenter[] CharaCenterInSceneTeam4;
    public int[] CharaInSceneTeam4KillNum;
    public int[] CharaInSceneTeam4DeathNum;
    public int CharaInSceneTeam4KillNumSum;


    [Header("GameIsRunningCtrl")]
    public bool isPaused;
    /// <summary>
    /// Applied to Time.timeScale each frame when not paused. WaitForSeconds in the spawn coroutine
    /// runs on scaled time, so 0 stalls spawning between slots and 2 halves the real wait.
    /// </summary>
    public float TimeScale;
    
    
    // Start is called before the first frame update
    void Start()
    {
        // Overrides the inspector value, so any other platform branch runs only if Platform is
        // changed after Start.
        Platform = 1;

        GetMainBgmCtrl();
    }

    void GetMainBgmCtrl()
    {
        // If no object carries the tag, TheMainBgmCtrl keeps its inspector value, and StartGame
        // skips the music step when that value is null.
        if (GameObject.FindGameObjectWithTag("MainBgm") != null)
        {
            TheMainBgmCtrl = GameObject.FindGameObjectWithTag("MainBgm").GetComponent<MainBgmCtrl>();
        }
    }

    public void PlayAudioClip(int i)
    {
        // PlayOneShot lets clips overlap instead of cutting the one already playing; i must be a
        // valid index into GameCtrlAdClip.
        GameCtrlAd.PlayOneShot(GameCtrlAdClip[i]);
    }

    public void AddSelectPage(int i)
    {
        // i is 1 for next and -1 for previous; any other value leaves the page unchanged but still
        // plays the click. Paging wraps: with selectPageNumChara 2, next from page 2 goes to 0 and
        // previous from page 0 goes to 2.
        if(i==1)
        { 
            if(selectPageChara +1<= selectPageNumChara)
            {
                // The old page is hidden before the index moves, so exactly one page stays
                // visible.
                SelectPageChara[selectPageChara].SetActive(false);
                selectPageChara ++;
                SelectPageChara[selectPageChara].SetActive(true);
            }
            else
            {
                SelectPageChara[selectPageChara].SetActive(false);
                selectPageChara = 0;
                SelectPageChara[selectPageChara].SetActive(true);
            }

        }
        else if (i == -1)
        {
            if (selectPageChara - 1 >= 0)
            {
                SelectPageChara[selectPageChara].SetActive(false);
                selectPageChara--;
                SelectPageChara[selectPageChara].SetActive(true);
            }
            else
            {
                SelectPageChara[selectPageChara].SetActive(false);
                selectPageChara = selectPageNumChara;
                SelectPageChara[selectPageChara].SetActive(true);
            }
        }

        if (GameCtrlAdClip[0] != null)
        {
            PlayAudioClip(0);
        }
    }

    public void InputAddSelectPage()
    {
        // S pages forward and W back; these button names must be defined in the Input Manager, or
        // GetButtonDown throws.
        if (Input.GetButtonDown("S"))
        {
            AddSelectPage(1);
        }
        else if (Input.GetButtonDown("W"))
        {
            AddSelectPage(-1);
        }
    }

    public void ChangeTmpTeam()
    {
        // Cycles 1 through maxTeamNum: with 4, team 4 goes back to 1, and a starting value of 0
        // becomes 1.
        if (tmpTeam < maxTeamNum)
        {
            tmpTeam++;
        }
        else
        {
            tmpTeam = 1;
        }
        
        if (GameCtrlAdClip[0] != null)
        {
            PlayAudioClip(0);
        }

    }

    public void InputChangeTmpTeam()
    {
        if(Input.GetButtonDown("Q"))
        {
            ChangeTmpTeam();
        }
    }

    public void ShowTmpTeamText()
    {
        if (tmpTeamText != null)
        {
            tmpTeamText.text = tmpTeam.ToString();
        }
    }

    public void ChangeTmpPlayMode()
    {
        // Cycles 0, 1, 2, 3 and then back to 0.
        if (tmpPlayMode < 3)
        {
            tmpPlayMode++;
        }
        else
        {
            tmpPlayMode = 0;
        }

        if (GameCtrlAdClip[0] != null)
        {
            PlayAudioClip(0);
        }

    }

    public void InputChangeTmpPlayMode()
    {
        if (Input.GetButtonDown("E"))
        {
            ChangeTmpPlayMode();
        }
    }

    public void ShowTmpPlayModeText()
    {
        if(tmpPlayModeText!=null)
        {
            // Values outside 0 to 3 leave the label as it was.
            if (tmpPlayMode == 0)
            {
                tmpPlayModeText.text = "none";
            }
            else if(tmpPlayMode == 1)
            {
                tmpPlayModeText.text = "P1";
            }
            else if (tmpPlayMode == 2)
            {
                tmpPlayModeText.text = "P2";
            }
            else if (tmpPlayMode == 3)
            {
                tmpPlayModeText.text = "com";
            }
        }
    }

    public void tmpPlayModeCtrl()
    {
        // Only GameMode 1 is handled. Because Update runs this every frame, slot 0 of team 1 is
        // always P1 and every other slot is com (3) while that mode is set, whatever E selected.
        if(GameMode == 1)
        {
            if(tmpTeam==1 && tmpSelectCharaNum==0)
            { tmpPlayMode = 1; }
            else { tmpPlayMode = 3; }
        }
    }
    public void ChangeTmpComLevel()
    {
        // Cycles 1 to 4: 4 returns to 1, and 0 from a fresh start becomes 1.
        if (tmpComLevel < 4)
        {
            tmpComLevel++;
        }
        else
        {
            tmpComLevel = 1;
        }

        if (GameCtrlAdClip[0] != null)
        {
            PlayAudioClip(0);
        }

    }

    public void InputChangeTmpComLevel()
    {
        if (Input.GetButtonDown("R"))
        {
            ChangeTmpComLevel();
        }
    }

    public void ShowTmpComLevelText()
    {
        if (tmpComLevelText != null)
        {
            tmpComLevelText.text = tmpComLevel.ToString();
        }
    }

    public void ChooseTmpSelectChara(int i)
    {
        // i must index SelectCharaPos. The cursor takes only x and y, and converting the Vector2
        // sets its z to 0.
        tmpSelectCharaNum = i;
        SelectCharaGuangBiao.position = new Vector2(SelectCharaPos[i].position.x, SelectCharaPos[i].position.y);

        if (GameCtrlAdClip[1] != null)
        {
            PlayAudioClip(1);
        }
    }

    public void InputChooseTmpSelectChara()
    {
        if (Input.GetButtonDown("D"))
        {
            // D moves right and A left, both wrapping. With four anchors, D from slot 3 goes to 0
            // and A from slot 0 goes to 3.
            if(tmpSelectCharaNum>=SelectCharaPos.Length-1)
            {
                tmpSelectCharaNum = 0;
            }
            else
            {
                tmpSelectCharaNum++;
            }

             SelectCharaGuangBiao.position = new Vector2(SelectCharaPos[tmpSelectCharaNum].position.x, SelectCharaPos[tmpSelectCharaNum].position.y);
            if (GameCtrlAdClip[1] != null)
            {
                PlayAudioClip(1);
            }

        }
        else if (Input.GetButtonDown("A"))
        {
            if (tmpSelectCharaNum <= 0)
            {
                tmpSelectCharaNum = SelectCharaPos.Length-1;
            }
            else
            {
                tmpSelectCharaNum--;
            }

            SelectCharaGuangBiao.position = new Vector2(SelectCharaPos[tmpSelectCharaNum].position.x, SelectCharaPos[tmpSelectCharaNum].position.y);
            if (GameCtrlAdClip[1] != null)
            {
                PlayAudioClip(1);
            }

        }
    }

    public void SelectCharaIconCtrl()
    {
        // A slot with a selected icon shows its head icon, and an empty slot shows the UI_NONE
        // sprite. If the icon exists but the target Image is missing, neither branch runs. Teams 2
        // to 4 below repeat this rule with their own arrays.
        if (tmpTeam ==1)
        {
            if (CharaIconBeenSelectedTeam1[0] != null && SelectCharaIcon[0] != null)
            {
                SelectCharaIcon[0].sprite = CharaIconBeenSelectedTeam1[0].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam1[0] == null)
            {
                SelectCharaIcon[0].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam1[1] != null && SelectCharaIcon[1] != null)
            {
                SelectCharaIcon[1].sprite = CharaIconBeenSelectedTeam1[1].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam1[1] == null)
            {
                SelectCharaIcon[1].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam1[2] != null && SelectCharaIcon[2] != null)
            {
                SelectCharaIcon[2].sprite = CharaIconBeenSelectedTeam1[2].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam1[2] == null)
            {
                SelectCharaIcon[2].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam1[3] != null && SelectCharaIcon[3] != null)
            {
                SelectCharaIcon[3].sprite = CharaIconBeenSelectedTeam1[3].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam1[3] == null)
            {
                SelectCharaIcon[3].sprite = UI_NONE.sprite;
            }
        }

       else if (tmpTeam == 2)
        {
            if (CharaIconBeenSelectedTeam2[0] != null && SelectCharaIcon[0] != null)
            {
                SelectCharaIcon[0].sprite = CharaIconBeenSelectedTeam2[0].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam2[0] == null)
            {
                SelectCharaIcon[0].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam2[1] != null && SelectCharaIcon[1] != null)
            {
                SelectCharaIcon[1].sprite = CharaIconBeenSelectedTeam2[1].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam2[1] == null)
            {
                SelectCharaIcon[1].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam2[2] != null && SelectCharaIcon[2] != null)
            {
                SelectCharaIcon[2].sprite = CharaIconBeenSelectedTeam2[2].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam2[2] == null)
            {
                SelectCharaIcon[2].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam2[3] != null && SelectCharaIcon[3] != null)
            {
                SelectCharaIcon[3].sprite = CharaIconBeenSelectedTeam2[3].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam2[3] == null)
            {
                SelectCharaIcon[3].sprite = UI_NONE.sprite;
            }
        }


        else if (tmpTeam == 3)
        {
            if (CharaIconBeenSelectedTeam3[0] != null && SelectCharaIcon[0] != null)
            {
                SelectCharaIcon[0].sprite = CharaIconBeenSelectedTeam3[0].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam3[0] == null)
            {
                SelectCharaIcon[0].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam3[1] != null && SelectCharaIcon[1] != null)
            {
                SelectCharaIcon[1].sprite = CharaIconBeenSelectedTeam3[1].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam3[1] == null)
            {
                SelectCharaIcon[1].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam3[2] != null && SelectCharaIcon[2] != null)
            {
                SelectCharaIcon[2].sprite = CharaIconBeenSelectedTeam3[2].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam3[2] == null)
            {
                SelectCharaIcon[2].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam3[3] != null && SelectCharaIcon[3] != null)
            {
                SelectCharaIcon[3].sprite = CharaIconBeenSelectedTeam3[3].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam3[3] == null)
            {
                SelectCharaIcon[3].sprite = UI_NONE.sprite;
            }
        }

        else if (tmpTeam == 4)
        {
            if (CharaIconBeenSelectedTeam4[0] != null && SelectCharaIcon[0] != null)
            {
                SelectCharaIcon[0].sprite = CharaIconBeenSelectedTeam4[0].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam4[0] == null)
            {
                SelectCharaIcon[0].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam4[1] != null && SelectCharaIcon[1] != null)
            {
                SelectCharaIcon[1].sprite = CharaIconBeenSelectedTeam4[1].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam4[1] == null)
            {
                SelectCharaIcon[1].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam4[2] != null && SelectCharaIcon[2] != null)
            {
                SelectCharaIcon[2].sprite = CharaIconBeenSelectedTeam4[2].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam4[2] == null)
            {
                SelectCharaIcon[2].sprite = UI_NONE.sprite;
            }

            if (CharaIconBeenSelectedTeam4[3] != null && SelectCharaIcon[3] != null)
            {
                SelectCharaIcon[3].sprite = CharaIconBeenSelectedTeam4[3].GetComponent<CharaIconCtrlCenter>().HeadIconImage;
            }
            else if (CharaIconBeenSelectedTeam4[3] == null)
            {
                SelectCharaIcon[3].sprite = UI_NONE.sprite;
            }
        }
    }

    public void SelectCharaNameAndLiHuiCtrl()
    {
        // Shows the name, both portraits and the grade of the slot under the cursor in the current
        // team. When that slot is empty, it blanks them with an empty name and UI_NONE sprites.
        if (tmpTeam == 1)
        {
            if (CharaIconBeenSelectedTeam1[tmpSelectCharaNum] != null)
            {
                SelectCharaName.text = CharaIconBeenSelectedTeam1[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaName;

                SelectCharaLiHui.sprite = CharaIconBeenSelectedTeam1[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaLiHui;

                SelectCharaXiaoLiHui.sprite = CharaIconBeenSelectedTeam1[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaXiaoLiHui;

                // Grade is 1-based: CharaDengji 3 picks SelectCharaDengJiPool[2].
                SelectCharaDengJi.sprite = SelectCharaDengJiPool[CharaIconBeenSelectedTeam1[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaDengji - 1].sprite;
            }
            else
            {
                SelectCharaName.text = "";

                SelectCharaLiHui.sprite = UI_NONE.sprite;

                SelectCharaXiaoLiHui.sprite = UI_NONE.sprite;

                SelectCharaDengJi.sprite = UI_NONE.sprite;
            }
        }
        else if (tmpTeam == 2)
        {
            if (CharaIconBeenSelectedTeam2[tmpSelectCharaNum] != null)
            {
                SelectCharaName.text = CharaIconBeenSelectedTeam2[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaName;

                SelectCharaLiHui.sprite = CharaIconBeenSelectedTeam2[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaLiHui;

                SelectCharaXiaoLiHui.sprite = CharaIconBeenSelectedTeam2[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaXiaoLiHui;

                SelectCharaDengJi.sprite = SelectCharaDengJiPool[CharaIconBeenSelectedTeam2[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaDengji - 1].sprite;
            }
            else
            {
                SelectCharaName.text = "";

                SelectCharaLiHui.sprite = UI_NONE.sprite;

                SelectCharaXiaoLiHui.sprite = UI_NONE.sprite;

                SelectCharaDengJi.sprite = UI_NONE.sprite;
            }
        }
        else if (tmpTeam == 3)
        {
            if (CharaIconBeenSelectedTeam3[tmpSelectCharaNum] != null)
            {
                SelectCharaName.text = CharaIconBeenSelectedTeam3[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaName;

                SelectCharaLiHui.sprite = CharaIconBeenSelectedTeam3[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaLiHui;

                SelectCharaXiaoLiHui.sprite = CharaIconBeenSelectedTeam3[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaXiaoLiHui;

                SelectCharaDengJi.sprite = SelectCharaDengJiPool[CharaIconBeenSelectedTeam3[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaDengji - 1].sprite;
            }
            else
            {
                SelectCharaName.text = "";

                SelectCharaLiHui.sprite = UI_NONE.sprite;

                SelectCharaXiaoLiHui.sprite = UI_NONE.sprite;

                SelectCharaDengJi.sprite = UI_NONE.sprite;
            }
        }
        else if (tmpTeam == 4)
        {
            if (CharaIconBeenSelectedTeam4[tmpSelectCharaNum] != null)
            {
                SelectCharaName.text = CharaIconBeenSelectedTeam4[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaName;

                SelectCharaLiHui.sprite = CharaIconBeenSelectedTeam4[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaLiHui;

                SelectCharaXiaoLiHui.sprite = CharaIconBeenSelectedTeam4[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaXiaoLiHui;

                SelectCharaDengJi.sprite = SelectCharaDengJiPool[CharaIconBeenSelectedTeam4[tmpSelectCharaNum].GetComponent<CharaIconCtrlCenter>().CharaDengji - 1].sprite;
            }
            else
            {
                SelectCharaName.text = "";

                SelectCharaLiHui.sprite = UI_NONE.sprite;

                SelectCharaXiaoLiHui.sprite = UI_NONE.sprite;

                SelectCharaDengJi.sprite = UI_NONE.sprite;
            }
        }
    }

    public void AddMapToScene()
    {
        // Instantiate on a component clones its whole GameObject under AddedMap and returns the
        // clone's MapCtrl, which then gets a back-reference to this controller. Without a selected
        // map nothing is created and TheMapCtrl keeps its previous value.
        if (SelectedMapCtrl != null)
        {
            TheMapCtrl = Instantiate(SelectedMapCtrl, AddedMap.transform);
            TheMapCtrl.TheGameCtrl = this;

        }
    }

    public void AddAllCharasToScene()
    {
        // Returns at once. The coroutine runs within this call up to its first yield, then
        // continues on later frames.
        StartCoroutine(AddAllCharasToScene_IEnumerator());
    }

    IEnumerator AddAllCharasToScene_IEnumerator()
    {
        // Without a map nothing spawns, but isGameStarted is still set at the end.
        if (TheMapCtrl != null)
        {
            // Only platforms 1 and 2 resolve slot IDs to prefabs here; on any other platform the
            // CharaBeenSelected arrays are used as they already stand.
            if (Platform == 1 || Platform == 2)
            {

                // Overwrites the prefab for each slot whose icon is set; slots with no icon keep
                // their existing prefab entry.
                for (int CharaInTeam = 0; CharaInTeam <= 3; CharaInTeam++)
                {
                    if (CharaIconBeenSelectedTeam1[CharaInTeam] != null)
                    {
                        // Status text only; this method never clears it.
                        debugInfo.text = "加载人物中...";

                        CharaBeenSelectedTeam1[CharaInTeam] = CharaList[CharaIDTeam1[CharaInTeam]];
                    }
                }

                for (int CharaInTeam = 0; CharaInTeam <= 3; CharaInTeam++)
                {
                    if (CharaIconBeenSelectedTeam2[CharaInTeam] != null)
                    {
                        debugInfo.text = "加载人物中...";

                        CharaBeenSelectedTeam2[CharaInTeam] = CharaList[CharaIDTeam2[CharaInTeam]];
                    }
                }

                for (int CharaInTeam = 0; CharaInTeam <= 3; CharaInTeam++)
                {
                    if (CharaIconBeenSelectedTeam3[CharaInTeam] != null)
                    {
                        debugInfo.text = "加载人物中...";

                        CharaBeenSelectedTeam3[CharaInTeam] = CharaList[CharaIDTeam3[CharaInTeam]];
                    }
                }

                for (int CharaInTeam = 0; CharaInTeam <= 3; CharaInTeam++)
                {
                    if (CharaIconBeenSelectedTeam4[CharaInTeam] != null)
                    {
                        debugInfo.text = "加载人物中...";

                        CharaBeenSelectedTeam4[CharaInTeam] = CharaList[CharaIDTeam4[CharaInTeam]];
                    }
                }



            }


            // One pass per slot index. Pass k spawns slot k of every team, refreshes the camera
            // target and waits 0.5 s, so four passes take about 2 s of scaled time before
            // isGameStarted is set.
            for (int CharaInTeam = 0; CharaInTeam <= 3; CharaInTeam++)
            {
                if (CharaBeenSelectedTeam1[CharaInTeam] != null)
                {
                    CharaInSceneTeam1[CharaInTeam] = Instantiate(CharaBeenSelectedTeam1[CharaInTeam], AddedCharacters.transform);
                    // Forced to unit scale after parenting under AddedCharacters.
                    CharaInSceneTeam1[CharaInTeam].transform.localScale = new Vector3(1f, 1f, 1f);

                    CharaInSceneTeam1[CharaInTeam].GetComponent<CharaCtrlCenter>().team = 1;

                    CharaInSceneTeam1[CharaInTeam].GetComponent<CharaCtrlCenter>().UnlimitedFire = UnlimitedFire;

                    // MainCharaState is assigned and GetMainCharaCtrl called before MainCharaCtrl
                    // is read below; keep that order when editing.
                    CharaInSceneTeam1[CharaInTeam].GetComponent<CharaCtrlCenter>().MainCharaState = CharaIconBeenSelectedTeam1[CharaInTeam].GetComponent<CharaIconCtrlCenter>().CharaState;
                    CharaInSceneTeam1[CharaInTeam].GetComponent<CharaCtrlCenter>().GetMainCharaCtrl();

                    CharaInSceneTeam1[CharaInTeam].GetComponent<CharaCtrlCenter>().comLevel = CharaBeenSelectedTeam1ComLevel[CharaInTeam];
                    CharaInSceneTeam1[CharaInTeam].GetComponent<CharaCtrlCenter>().playMode = CharaBeenSelectedTeam1PlayMode[CharaInTeam];
                    // Only the main body is moved, to a random point in an 8 by 8 square around
                    // the team's spawn point. With CharaTeam1Pos at (10, 0), x lands between 6 and
                    // 14 and y between -4 and 4.
                    CharaInSceneTeam1[CharaInTeam].GetComponent<CharaCtrlCenter>().MainCharaCtrl.transform.position = new Vector2(
                        TheMapCtrl.CharaTeam1Pos.position.x + Random.Range(-4f, 4f), TheMapCtrl.CharaTeam1Pos.position.y + Random.Range(-4f, 4f));
                    CharaInSceneTeam1[CharaInTeam].GetComponent<CharaCtrlCenter>().TheGameCtrl = this;

                    // Cached for KillNumCtrl; until this is set, the slot reports zero kills and
                    // deaths.
                    CharaCenterInSceneTeam1[CharaInTeam] = CharaInSceneTeam1[CharaInTeam].GetComponent<CharaCtrlCenter>();

                    // Activated only after every field above is assigned.
                    CharaInSceneTeam1[CharaInTeam].SetActive(true);
                }

                if (CharaBeenSelectedTeam2[CharaInTeam] != null)
                {
                    // The team 2 to 4 blocks repeat the same steps with their own spawn point and
                    // team number.
                    CharaInSceneTeam2[CharaInTeam] = Instantiate(CharaBeenSelectedTeam2[CharaInTeam], AddedCharacters.transform);
                    CharaInSceneTeam2[CharaInTeam].transform.localScale = new Vector3(1f, 1f, 1f);

                    CharaInSceneTeam2[CharaInTeam].GetComponent<CharaCtrlCenter>().team = 2;

                    CharaInSceneTeam2[CharaInTeam].GetComponent<CharaCtrlCenter>().UnlimitedFire = UnlimitedFire;

                    CharaInSceneTeam2[CharaInTeam].GetComponent<CharaCtrlCenter>().MainCharaState = CharaIconBeenSelectedTeam2[CharaInTeam].GetComponent<CharaIconCtrlCenter>().CharaState;
                    CharaInSceneTeam2[CharaInTeam].GetComponent<CharaCtrlCenter>().GetMainCharaCtrl();

                    CharaInSceneTeam2[CharaInTeam].GetComponent<CharaCtrlCenter>().comLevel = CharaBeenSelectedTeam2ComLevel[CharaInTeam];
                    CharaInSceneTeam2[CharaInTeam].GetComponent<CharaCtrlCenter>().playMode = CharaBeenSelectedTeam2PlayMode[CharaInTeam];
                    CharaInSceneTeam2[CharaInTeam].GetComponent<CharaCtrlCenter>().MainCharaCtrl.transform.position = new Vector2(
                        TheMapCtrl.CharaTeam2Pos.position.x + Random.Range(-4f, 4f), TheMapCtrl.CharaTeam2Pos.position.y + Random.Range(-4f, 4f));
                    CharaInSceneTeam2[CharaInTeam].GetComponent<CharaCtrlCenter>().TheGameCtrl = this;

                    CharaCenterInSceneTeam2[CharaInTeam] = CharaInSceneTeam2[CharaInTeam].GetComponent<CharaCtrlCenter>();

                    CharaInSceneTeam2[CharaInTeam].SetActive(true);
                }

                if (CharaBeenSelectedTeam3[CharaInTeam] != null)
                {
                    CharaInSceneTeam3[CharaInTeam] = Instantiate(CharaBeenSelectedTeam3[CharaInTeam], AddedCharacters.transform);
                    CharaInSceneTeam3[CharaInTeam].transform.localScale = new Vector3(1f, 1f, 1f);

                    CharaInSceneTeam3[CharaInTeam].GetComponent<CharaCtrlCenter>().team = 3;

                    CharaInSceneTeam3[CharaInTeam].GetComponent<CharaCtrlCenter>().UnlimitedFire = UnlimitedFire;

                    CharaInSceneTeam3[CharaInTeam].GetComponent<CharaCtrlCenter>().MainCharaState = CharaIconBeenSelectedTeam3[CharaInTeam].GetComponent<CharaIconCtrlCenter>().CharaState;
                    CharaInSceneTeam3[CharaInTeam].GetComponent<CharaCtrlCenter>().GetMainCharaCtrl();

                    CharaInSceneTeam3[CharaInTeam].GetComponent<CharaCtrlCenter>().comLevel = CharaBeenSelectedTeam3ComLevel[CharaInTeam];
                    CharaInSceneTeam3[CharaInTeam].GetComponent<CharaCtrlCenter>().playMode = CharaBeenSelectedTeam3PlayMode[CharaInTeam];
                    CharaInSceneTeam3[CharaInTeam].GetComponent<CharaCtrlCenter>().MainCharaCtrl.transform.position = new Vector2(
                        TheMapCtrl.CharaTeam3Pos.position.x + Random.Range(-4f, 4f), TheMapCtrl.CharaTeam3Pos.position.y + Random.Range(-4f, 4f));
                    CharaInSceneTeam3[CharaInTeam].GetComponent<CharaCtrlCenter>().TheGameCtrl = this;

                    CharaCenterInSceneTeam3[CharaInTeam] = CharaInSceneTeam3[CharaInTeam].GetComponent<CharaCtrlCenter>();

                    CharaInSceneTeam3[CharaInTeam].SetActive(true);
                }

                if (CharaBeenSelectedTeam4[CharaInTeam] != null)
                {
                    CharaInSceneTeam4[CharaInTeam] = Instantiate(CharaBeenSelectedTeam4[CharaInTeam], AddedCharacters.transform);
                    CharaInSceneTeam4[CharaInTeam].transform.localScale = new Vector3(1f, 1f, 1f);

                    CharaInSceneTeam4[CharaInTeam].GetComponent<CharaCtrlCenter>().team = 4;

                    CharaInSceneTeam4[CharaInTeam].GetComponent<CharaCtrlCenter>().UnlimitedFire = UnlimitedFire;

                    CharaInSceneTeam4[CharaInTeam].GetComponent<CharaCtrlCenter>().MainCharaState = CharaIconBeenSelectedTeam4[CharaInTeam].GetComponent<CharaIconCtrlCenter>().CharaState;
                    CharaInSceneTeam4[CharaInTeam].GetComponent<CharaCtrlCenter>().GetMainCharaCtrl();

                    CharaInSceneTeam4[CharaInTeam].GetComponent<CharaCtrlCenter>().comLevel = CharaBeenSelectedTeam4ComLevel[CharaInTeam];
                    CharaInSceneTeam4[CharaInTeam].GetComponent<CharaCtrlCenter>().playMode = CharaBeenSelectedTeam4PlayMode[CharaInTeam];
                    CharaInSceneTeam4[CharaInTeam].GetComponent<CharaCtrlCenter>().MainCharaCtrl.transform.position = new Vector2(
                        TheMapCtrl.CharaTeam4Pos.position.x + Random.Range(-4f, 4f), TheMapCtrl.CharaTeam4Pos.position.y + Random.Range(-4f, 4f));
                    CharaInSceneTeam4[CharaInTeam].GetComponent<CharaCtrlCenter>().TheGameCtrl = this;

                    CharaCenterInSceneTeam4[CharaInTeam] = CharaInSceneTeam4[CharaInTeam].GetComponent<CharaCtrlCenter>();

                    CharaInSceneTeam4[CharaInTeam].SetActive(true);
                }

                // Runs before the wait, so the camera switches in the same frame its slot spawns.
                SetCameraFollowTarget();

                yield return new WaitForSeconds(0.5f);
            }
        }

        // Set after all four passes, or immediately when no map exists.
        TheCharaSelectListCtrlCenter.isGameStarted = true;
    }

    public void SetCameraFollowTarget()
    {
        // Does nothing without a camera. An empty slot or a team outside 1 to 4 leaves the current
        // target unchanged, and cameraFollowCharaNum must be 0 to 3 to index the team arrays.
        if (TargetCameraFollow != null)
        {
            if (cameraFollowTeam == 1)
            {
                if (CharaInSceneTeam1[cameraFollowCharaNum] != null)
                {
                    TargetCameraFollow.TargetCharaCenter = CharaInSceneTeam1[cameraFollowCharaNum].GetComponent<CharaCtrlCenter>();
                }
            }
            else if (cameraFollowTeam == 2)
            {

                if (CharaInSceneTeam2[cameraFollowCharaNum] != null)
                {
                    TargetCameraFollow.TargetCharaCenter = CharaInSceneTeam2[cameraFollowCharaNum].GetComponent<CharaCtrlCenter>();
                }
            }
            else if (cameraFollowTeam == 3)
            {

                if (CharaInSceneTeam3[cameraFollowCharaNum] != null)
                {
                    TargetCameraFollow.TargetCharaCenter = CharaInSceneTeam3[cameraFollowCharaNum].GetComponent<CharaCtrlCenter>();
                }
            }
            else if (cameraFollowTeam == 4)
            {
                if (CharaInSceneTeam4[cameraFollowCharaNum] != null)
                {
                    TargetCameraFollow.TargetCharaCenter = CharaInSceneTeam4[cameraFollowCharaNum].GetComponent<CharaCtrlCenter>();
                }
            }

            // Fills the camera's back-reference only if it is unset; an existing one is kept.
            if (TargetCameraFollow.TheGameCtrl == null)
            { TargetCameraFollow.TheGameCtrl = this; }
        }
    }

    public void FinishSelectMap()
    {
        // The panels switch only once a map is chosen, so without one the player stays on the map
        // panel; the confirm sound plays either way.
        if (SelectedMapCtrl != null)
        {
            AddMapToScene();

            SelectMap.SetActive(false);
            SelectChara.SetActive(true);
        }
        if (GameCtrlAdClip[1] != null)
        {
            PlayAudioClip(1);
        }
    }

    /// <summary>
    /// SetCameraFollowTarget runs right after the coroutine starts, when at most the slot 0
    /// characters exist; the coroutine sets a later slot's target once that slot has spawned.
    /// </summary>
    public void StartGame()
    {
        AddAllCharasToScene();

        SetCameraFollowTarget();

        // Hides the selection canvas in the same frame spawning starts.
        CanvasSelectUI.SetActive(false);

        if (TheMainBgmCtrl != null)
        {
            // Sets the background music controller's isPause flag if Start found one.
            TheMainBgmCtrl.isPause = true;
        }

        if (GameCtrlAdClip[1] != null)
        {
            PlayAudioClip(1);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Selection keys are read only while the character panel is active; everything after this
        // block runs every frame, including after the game starts.
        if (SelectChara.activeInHierarchy)
        {
            InputChangeTmpTeam();

            InputChangeTmpPlayMode();

            InputChangeTmpComLevel();


            InputAddSelectPage();


            InputChooseTmpSelectChara();


        }
        ModeNameCtrl();
        // Re-applies page visibility each frame, so any page toggled elsewhere snaps back to match
        // selectPageChara.
        SelectPageCtrl();

        TimeFlowCtrl();


        // The display refresh runs after input, so a key press shows in the same frame.
        ShowTmpTeamText();

        ShowTmpPlayModeText();
        tmpPlayModeCtrl();
        ShowTmpComLevelText();

        SelectCharaIconCtrl();
        SelectCharaNameAndLiHuiCtrl();

        KillNumCtrl();
    }


    public void ModeNameCtrl()
    {
        // Platforms other than 1 and 2, and modes other than 0 and 1, leave ModeName unchanged.
        if (GameMode == 0)
        {
            if (Platform == 1)
            {
                ModeName = "TrainingMode";
            }
            else if (Platform == 2)
            {
                ModeName = "TrainingMode";
            }
        }
        else if (GameMode == 1)
        {
            if (Platform == 1)
            {
                ModeName = "ClassicMode";
            }
            else if (Platform == 2)
            {
                ModeName = "ClassicMode";
            }
        }
    }

    public void SelectPageCtrl()
    {
        // Inclusive bound: pages 0 through selectPageNumChara.
        for (int i = 0; i <= selectPageNumChara; i++)
        {
            if (selectPageChara == i)
            {
                SelectPageChara[i].SetActive(true);
            }
            else
            {
                SelectPageChara[i].SetActive(false);
            }
        }
    }

    public void TimeFlowCtrl()
    {
        // Writes every frame, so a timeScale set by other code is overwritten on the next frame
        // unless isPaused is true.
        if(isPaused == false)
        {
            Time.timeScale = TimeScale;
        }
    }

    /// <summary>
    /// Copies each spawned character's killNum and deathNum into this controller's arrays and sums
    /// kills per team. Unity's null comparison also treats destroyed characters as null, so a
    /// destroyed slot falls back to 0. Example: kills of 2, 0, 1 and 0 give a team sum of 3.
    /// </summary>
    public void KillNumCtrl()
    {
        //队伍1
        for(int CharaInTeam =0;CharaInTeam<=3;CharaInTeam ++)
        {
            if(CharaCenterInSceneTeam1[CharaInTeam] !=null)
            {
                CharaInSceneTeam1KillNum[CharaInTeam] = CharaCenterInSceneTeam1[CharaInTeam].killNum;
                CharaInSceneTeam1DeathNum[CharaInTeam] = CharaCenterInSceneTeam1[CharaInTeam].deathNum;

            }
            else
            {
                CharaInSceneTeam1KillNum[CharaInTeam] = 0;
                CharaInSceneTeam1DeathNum[CharaInTeam] = 0;
            }
        }
        // Sums exactly slots 0 to 3, whatever the array length.
        CharaInSceneTeam1KillNumSum = CharaInSceneTeam1KillNum[0] + CharaInSceneTeam1KillNum[1] + CharaInSceneTeam1KillNum[2] + CharaInSceneTeam1KillNum[3];

        //队伍2
        for (int CharaInTeam = 0; CharaInTeam <= 3; CharaInTeam++)
        {
            if (CharaCenterInSceneTeam2[CharaInTeam] != null)
            {
                CharaInSceneTeam2KillNum[CharaInTeam] = CharaCenterInSceneTeam2[CharaInTeam].killNum;
                CharaInSceneTeam2DeathNum[CharaInTeam] = CharaCenterInSceneTeam2[CharaInTeam].deathNum;

            }
            else
            {
                CharaInSceneTeam2KillNum[CharaInTeam] = 0;
                CharaInSceneTeam2DeathNum[CharaInTeam] = 0;
            }
        }
        CharaInSceneTeam2KillNumSum = CharaInSceneTeam2KillNum[0] + CharaInSceneTeam2KillNum[1] + CharaInSceneTeam2KillNum[2] + CharaInSceneTeam2KillNum[3];

        //队伍3
        for (int CharaInTeam = 0; CharaInTeam <= 3; CharaInTeam++)
        {
            if (CharaCenterInSceneTeam3[CharaInTeam] != null)
            {
                CharaInSceneTeam3KillNum[CharaInTeam] = CharaCenterInSceneTeam3[CharaInTeam].killNum;
                CharaInSceneTeam3DeathNum[CharaInTeam] = CharaCenterInSceneTeam3[CharaInTeam].deathNum;

            }
            else
            {
                CharaInSceneTeam3KillNum[CharaInTeam] = 0;
                CharaInSceneTeam3DeathNum[CharaInTeam] = 0;
            }

        }
        CharaInSceneTeam3KillNumSum = CharaInSceneTeam3KillNum[0] + CharaInSceneTeam3KillNum[1]
            + CharaInSceneTeam3KillNum[2] + CharaInSceneTeam3KillNum[3];

        //队伍4
        for (int CharaInTeam = 0; CharaInTeam <= 3; CharaInTeam++)
        {
            if (CharaCenterInSceneTeam4[CharaInTeam] != null)
            {
                CharaInSceneTeam4KillNum[CharaInTeam] = CharaCenterInSceneTeam4[CharaInTeam].killNum;
                CharaInSceneTeam4DeathNum[CharaInTeam] = CharaCenterInSceneTeam4[CharaInTeam].deathNum;

            }
            else
            {
                CharaInSceneTeam4KillNum[CharaInTeam] = 0;
                CharaInSceneTeam4DeathNum[CharaInTeam] = 0;
            }
        }
        CharaInSceneTeam4KillNumSum = CharaInSceneTeam4KillNum[0] + CharaInSceneTeam4KillNum[1]
            + CharaInSceneTeam4KillNum[2] + CharaInSceneTeam4KillNum[3];
    }

    public void SwitchCDSet()
    {
        // Affects only characters spawned after the toggle, since the value is copied at spawn.
        UnlimitedFire = !UnlimitedFire;

        // The label shows one text while off and the other while on.
        if (!UnlimitedFire)
        {
            CDSet_text.text = "关";
        }
        else
        {
            CDSet_text.text = "开";
        }

        if (GameCtrlAdClip[0] != null)
        {
            PlayAudioClip(0);
        }
    }

    /// <summary>
    /// Waits the given scaled seconds and ends. It delays anything only when another coroutine
    /// yields on it, because starting it alone blocks no caller.
    /// </summary>
    IEnumerator SleepForSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }
}
