/*
 * Positions the camera on a followed character and drives the in-game HUD around it. Each physics
 * step runs a fixed sequence. It polls the pause key and switches the touch and keyboard UI by
 * platform. It links the followed character center to this object and takes its game controller.
 * It picks the character's camera anchor, places the camera clamped to the map's camera bounds,
 * and refreshes the TAB scoreboard for four teams of four slots. The public input flags are
 * written only by the DoButton callbacks, and inputTAB also keeps the scoreboard visible.
 */
using Cinemachine; 
using UnityEngine;
using UnityEngine.UI;

public class CameraFollow : MonoBehaviour
{
    

    /// <summary>
    /// Set from the inspector, but TargetCharaSetValue replaces it every physics step with the
    /// target's game controller once that is non-null.
    /// </summary>
    public GameCtrl TheGameCtrl;

    public SceneCtrl TheSceneCtrl;

    public GameObject PausePage;

    /// <summary>
    /// The followed character; TargetTransform is overwritten each step by ChooseTargetTrans with
    /// this character's main Campos transform.
    /// </summary>
    public CharaCtrlCenter TargetCharaCenter;
    public Transform TargetTransform;

    private float FollowTransX;
    private float FollowTransY;

    /// <summary>
    /// Given to the target's UIYaoGan only when that slot is empty, so a character that already has
    /// one keeps it.
    /// </summary>
    public ScrollCircle YaoGan;

    public DefeatInfoCtrl TheDefeatInfoCtrl;

    public GameObject InputButton;

    public GameObject SkillList;

    public GameObject TrueInputButton;

    /// <summary>
    /// Each flag mirrors the last value passed to its DoButton method and stays set until the
    /// matching call passes false.
    /// </summary>
    public bool inputO;
    public bool inputJ;
    public bool inputK;
    public bool inputL;
    public bool inputU;
    public bool inputI;
    public bool inputH;
    public bool inputP;
    public bool inputQ;
    public bool inputE;
    public bool inputTAB;

    public Image HeadIconImage;//头像
    public Image Hp;//生命值
    public Image Stamina;//体力值
    public Text HpRatio;//生命剩余比例

    public Text CharaName;//英雄名字

    public Image Shield;//护盾
    public Image Mp;//怒气
    public Image FireMp;//炽热值


    public Image imageDash;//方向键左右 闪避图
    public Image imageDashCD;//方向键左右 闪避图
    public Text textDash;//方向键左右 闪避文字

    public Image imageDash_Win;//方向键左右 闪避图
    public Image imageDashCD_Win;//方向键左右 闪避图
    public Text textDash_Win;//方向键左右 闪避文字

    public Image imageJ;//J 普攻图
    public Image imageJCD;//J 普攻CD图
    public Text textJ;//J 普攻文字

    public Image imageJ_Win;//J 普攻图
    public Image imageJCD_Win;//J 普攻CD图
    public Text textJ_Win;//J 普攻文字

    public Image imageK;//K 跳跃图
    public Image imageK_Win;//K 跳跃图

    public Image imageL;//L 格挡1图
    public Image imageLCD;//L 格挡1CD图
    public Text textL;//L 格挡文字

    public Image imageL_Win;//L 格挡1图
    public Image imageLCD_Win;//L 格挡1CD图
    public Text textL_Win;//L 格挡文字

    public Image imageU;//U 技能1图
    public Image imageUCD;//U 技能1CD图
    public Text textU;//U 技能1文字

    public Image imageU_Win;//U 技能1图
    public Image imageUCD_Win;//U 技能1CD图
    public Text textU_Win;//U 技能1文字

    public Image imageI;//I 技能2图
    public Image imageICD;//I 技能2CD图
    public Text textI;//I 技能2文字

    public Image imageI_Win;//I 技能2图
    public Image imageICD_Win;//I 技能2CD图
    public Text textI_Win;//I 技能2文字

    public Image imageH;//H 必杀技图
    public Image imageHCD;//H 必杀技CD图
    public Image imageHFire;//H 必杀技炽热值图
    public Text textH;//H 必杀技文字

    public Image imageH_Win;//H 必杀技图
    public Image imageHCD_Win;//H 必杀技CD图
    public Image imageHFire_Win;//H 必杀技炽热值图
    public Text textH_Win;//H 必杀技文字

    public Image imageP;//P 变身/光暗刃
    public Image imagePCD;//P 变身/光暗刃技能CD图
    public Image imagePFire;//P 变身/光暗刃炽热值图
    public Text textP;//P 变身/光暗刃文字

    public Image imageP_Win;//P 变身/光暗刃
    public Image imagePCD_Win;//P 变身/光暗刃技能CD图
    public Image imagePFire_Win;//P 变身/光暗刃炽热值图
    public Text textP_Win;//P 变身/光暗刃文字

    public Image imageJAir;//空中图
    public Image imageJAirCD;//空中CD图
    public Text textJAir;//空中 文字

    public Image imageJAir_Win;//空中图
    public Image imageJAirCD_Win;//空中CD图
    public Text textJAir_Win;//空中 文字

    public Image imageLAir;//空中格挡2图
    public Image imageLAirCD;//空中格挡2CD图
    public Text textLAir;//空中格挡2文字

    public Image imageLAir_Win;//空中格挡2图
    public Image imageLAirCD_Win;//空中格挡2CD图
    public Text textLAir_Win;//空中格挡2文字

    public Image imageUAir;//空中U 空中技能1图
    public Image imageUAirCD;//空中U 空中技能1CD图
    public Text textUAir;//空中U 空中技能1文字

    public Image imageUAir_Win;//空中U 空中技能1图
    public Image imageUAirCD_Win;//空中U 空中技能1CD图
    public Text textUAir_Win;//空中U 空中技能1文字

    public Image imageIAir;//空中I 空中技能2图
    public Image imageIAirCD;//空中I 空中技能2CD图
    public Text textIAir;//空中I 空中技能2文字

    public Image imageIAir_Win;//空中I 空中技能2图
    public Image imageIAirCD_Win;//空中I 空中技能2CD图
    public Text textIAir_Win;//空中I 空中技能2文字

    public Image imageHAir;//空中H 空中必杀技图
    public Image imageHAirCD;//空中H 空中必杀技CD图
    public Image imageHAirFire;//空中H 空中必杀技炽热值图
    public Text textHAir;//空中H 空中必杀技文字

    public Image imageHAir_Win;//空中H 空中必杀技图
    public Image imageHAirCD_Win;//空中H 空中必杀技CD图
    public Image imageHAirFire_Win;//空中H 空中必杀技炽热值图
    public Text textHAir_Win;//空中H 空中必杀技文字

    public Text textKillNum;
    public Text textDeathNum;


    /// <summary>
    /// TABUICtrl indexes every per-slot array below with 0 to 3, so each array needs at least four
    /// entries.
    /// </summary>
    [Header("TABInfo")]
    public GameObject TAB_UI;
    public Text Team1KillNumSum;
    public Text[] Team1KillNum;
    public Text[] Team1DeathNum;
    public Image[] Team1HeadIcon;


    public Text Team2KillNumSum;
    public Text[] Team2KillNum;
    public Text[] Team2DeathNum;
    public Image[] Team2HeadIcon;

    public Text Team3KillNumSum;
    public Text[] Team3KillNum;
    public Text[] Team3DeathNum;
    public Image[] Team3HeadIcon;

    public Text Team4KillNumSum;
    public Text[] Team4KillNum;
    public Text[] Team4DeathNum;
    public Image[] Team4HeadIcon;

    void Start()
    {
        
    }

    /// <summary>
    /// Pausing sets timeScale to 0 and shows PausePage; resuming restores TheGameCtrl.TimeScale
    /// rather than 1. With no game controller nothing changes, including the time scale.
    /// </summary>
    public void SetIsPause(bool b)
    {
        if(TheGameCtrl != null)
        {
            if(b == true)
            {
                TheGameCtrl.isPaused = true;
                // With timeScale at 0 Unity stops calling FixedUpdate, so PauseCtrl is no longer
                // polled; resuming must come from a SetIsPause(false) call such as the pause
                // page's buttons.
                Time.timeScale = 0;
                PausePage.SetActive(true);
            }
            else
            {
                TheGameCtrl.isPaused = false;
                // E.g. a game controller TimeScale of 0.5 resumes at half speed, not normal speed.
                Time.timeScale = TheGameCtrl.TimeScale;
                PausePage.SetActive(false);
            }
            
        }
    }

    /// <summary>
    /// Unpauses first because Time.timeScale persists across scene loads, so the reloaded scene
    /// would otherwise start frozen; the scene name comes from the game controller's ModeName.
    /// </summary>
    public void ReloadTheScene()
    {
        SetIsPause(false);
        if(TheSceneCtrl != null && TheGameCtrl != null)
        {
            TheSceneCtrl.LoadTheScene(TheGameCtrl.ModeName);
        }
        SetIsMainBgmPause(false);
    }

    /// <summary>
    /// Same unpause-then-load order as ReloadTheScene, targeting the scene named "Main".
    /// </summary>
    public void BackToMainMenu()
    {
        SetIsPause(false);
        if(TheSceneCtrl != null)
        {
            TheSceneCtrl.LoadTheScene("Main");
        }
        SetIsMainBgmPause(false);
    }

    /// <summary>
    /// Restores time before handing control to the scene controller's exit.
    /// </summary>
    public void ExitGame()
    {
        SetIsPause(false);
        if(TheSceneCtrl != null)
        {
            TheSceneCtrl.ExitGame();
        }
    }

    /// <summary>
    /// Forwards the flag to the main BGM controller; reload and back-to-menu pass false so music is
    /// not left paused.
    /// </summary>
    public void SetIsMainBgmPause(bool b)
    {
        if(TheGameCtrl != null && TheGameCtrl.TheMainBgmCtrl != null)
        {
            TheGameCtrl.TheMainBgmCtrl.isPause = b;
        }
    }

    /// <summary>
    /// Order matters: TargetCharaSetValue refreshes TheGameCtrl, and ChooseTargetTrans refreshes
    /// TargetTransform, before Follow reads them. The scoreboard and platform toggles then use the
    /// refreshed controller.
    /// </summary>
    void FixedUpdate()
    {
        PauseCtrl();
        SkillButtonCtrl();
        TargetCharaSetValue();
        ChooseTargetTrans();
        Follow();
        TABUICtrl();
        TrueInputButtonCtrl();
    }

    /// <summary>
    /// GetButton reports the held state, so pause is re-applied each step while Cancel is held;
    /// this method never unpauses.
    /// </summary>
    public void PauseCtrl()
    {
        if(Input.GetButton("Cancel"))
        {
            SetIsPause(true);
        }
    }

    /// <summary>
    /// Platform 1 shows the skill list and hides InputButton; any other value, including 2, does
    /// the reverse.
    /// </summary>
    public void SkillButtonCtrl()
    {
        if(TheGameCtrl != null)
        {
            if(TheGameCtrl.Platform == 1)
            {
                InputButton.SetActive(false);
                SkillList.SetActive(true);
            }
            else
            {
                InputButton.SetActive(true);
                SkillList.SetActive(false);
            }
            
        }
    }


    /// <summary>
    /// Fills the character's joystick and camera references only when they are empty, so links set
    /// elsewhere are kept; the game controller flows the other way, from character to camera.
    /// </summary>
    public void TargetCharaSetValue()
    {
        if(TargetCharaCenter != null)
        {
            if(YaoGan != null)
            {
                if(TargetCharaCenter.UIYaoGan == null)
                {
                    TargetCharaCenter.UIYaoGan = YaoGan;
                }
               
            }

            if(TargetCharaCenter.CameraFollow == null)
            {
                TargetCharaCenter.CameraFollow = this;
            }
            if(TargetCharaCenter.TheGameCtrl != null)
            {
                TheGameCtrl = TargetCharaCenter.TheGameCtrl;
            }
        }
        
    }

    /// <summary>
    /// If any link in the chain is null the previous TargetTransform is kept, so the camera keeps
    /// following the last anchor.
    /// </summary>
    public void ChooseTargetTrans()
    {
        if(TargetCharaCenter != null)
        {
            if(TargetCharaCenter.MainCharaCtrl != null)
            {
                if(TargetCharaCenter.MainCharaCtrl.Campos != null)
                {
                    TargetTransform = TargetCharaCenter.MainCharaCtrl.Campos;
                }
            }
            
        }
    }

    /// <summary>
    /// Camera x is the anchor x plus the facing-scaled offset, camera y is the anchor y plus
    /// CamOffsetY, and each axis is clamped separately to the map's camera bounds. For example,
    /// with an anchor at (10, 2), direction1 -1, CamOffsetX 3 and CamMinPos.x 8, followX is first 7
    /// and is then clamped to 8.
    /// </summary>
    public void Follow()
    {
        if(TargetTransform != null)
        {
            // The offset is multiplied by direction1, so flipping its sign moves the camera to the
            // other side of the anchor by CamOffsetX.
            float followX = TargetTransform.position.x + TargetCharaCenter.MainCharaCtrl.direction1 * TargetCharaCenter.MainCharaCtrl.CamOffsetX ;
            float followY = TargetTransform.position.y + TargetCharaCenter.MainCharaCtrl.CamOffsetY;

            // Clamping needs the map controller and both bound transforms; if any is missing the
            // camera follows without limits.
            if(TheGameCtrl != null && TheGameCtrl.TheMapCtrl != null && TheGameCtrl.TheMapCtrl.CamMinPos != null && TheGameCtrl.TheMapCtrl.CamMaxPos != null)
            {
                // Values equal to a bound also take the bound, and the max check runs only when
                // the min check fails.
                if(followX <= TheGameCtrl.TheMapCtrl.CamMinPos.position.x)
                {
                    followX = TheGameCtrl.TheMapCtrl.CamMinPos.position.x;
                }
                else if(followX >= TheGameCtrl.TheMapCtrl.CamMaxPos.position.x)
                {
                    followX = TheGameCtrl.TheMapCtrl.CamMaxPos.position.x;
                }

                if(followY <= TheGameCtrl.TheMapCtrl.CamMinPos.position.y)
                {
                    followY = TheGameCtrl.TheMapCtrl.CamMinPos.position.y;
                }
                else if(followY >=TheGameCtrl.TheMapCtrl.CamMaxPos.position.y)
                {
                    followY = TheGameCtrl.TheMapCtrl.CamMaxPos.position.y;
                }
            }
           
            


            // Depth is CamDis behind the anchor: an anchor z of 0 and CamDis 10 give a camera z of
            // -10.
            transform.position = new Vector3(followX,followY,TargetTransform.position.z - TargetCharaCenter.MainCharaCtrl.CamDis);
            
        }
    }


    /// <summary>
    /// The scoreboard is visible only while the TAB button is held or inputTAB is true, but its
    /// contents are refreshed every step whether or not it is visible. Slots whose character center
    /// or main controller is null keep their previous icon and numbers, while team totals are
    /// always rewritten.
    /// </summary>
    public void TABUICtrl()
    {
        if(TAB_UI != null)
        {
            if(Input.GetButton("TAB") || inputTAB == true)
            {
                TAB_UI.SetActive(true);
            }
            else
            {
                TAB_UI.SetActive(false);
            }
        }


        if(TheGameCtrl != null)
        {
            // i runs 0 to 3, four slots per team, using the same index into the game controller's
            // center, kill and death arrays.
            for(int i =0 ;i<=3;i++)
            {
                if(TheGameCtrl.CharaCenterInSceneTeam1[i] != null)
                {
                    if(TheGameCtrl.CharaCenterInSceneTeam1[i].MainCharaCtrl != null)
                    {
                        Team1HeadIcon[i].sprite = TheGameCtrl.CharaCenterInSceneTeam1[i].MainCharaCtrl.HeadIconImage.sprite;
                        Team1KillNum[i].text = TheGameCtrl.CharaInSceneTeam1KillNum[i].ToString();
                        Team1DeathNum[i].text = TheGameCtrl.CharaInSceneTeam1DeathNum[i].ToString();
                    }
                   
                }
                
            }

            Team1KillNumSum.text = TheGameCtrl.CharaInSceneTeam1KillNumSum.ToString();


            for(int i =0 ;i<=3;i++)
            {
                if(TheGameCtrl.CharaCenterInSceneTeam2[i] != null)
                {
                    if(TheGameCtrl.CharaCenterInSceneTeam2[i].MainCharaCtrl != null)
                    {
                        Team2HeadIcon[i].sprite = TheGameCtrl.CharaCenterInSceneTeam2[i].MainCharaCtrl.HeadIconImage.sprite;
                        Team2KillNum[i].text = TheGameCtrl.CharaInSceneTeam2KillNum[i].ToString();
                        Team2DeathNum[i].text = TheGameCtrl.CharaInSceneTeam2DeathNum[i].ToString();
                    }
                
                }
            }

            Team2KillNumSum.text = TheGameCtrl.CharaInSceneTeam2KillNumSum.ToString(); 

            for(int i =0 ;i<=3;i++)
            {
                if(TheGameCtrl.CharaCenterInSceneTeam3[i] != null)
                {
                    if(TheGameCtrl.CharaCenterInSceneTeam3[i].MainCharaCtrl != null)
                    {
                        Team3HeadIcon[i].sprite = TheGameCtrl.CharaCenterInSceneTeam3[i].MainCharaCtrl.HeadIconImage.sprite;
                        Team3KillNum[i].text = TheGameCtrl.CharaInSceneTeam3KillNum[i].ToString();
                        Team3DeathNum[i].text = TheGameCtrl.CharaInSceneTeam3DeathNum[i].ToString();
                    }
                    
                }
                
            }

            Team3KillNumSum.text = TheGameCtrl.CharaInSceneTeam3KillNumSum.ToString();

            for(int i =0 ;i<=3;i++)
            {
                if(TheGameCtrl.CharaCenterInSceneTeam4[i] != null)
                {
                    if(TheGameCtrl.CharaCenterInSceneTeam4[i].MainCharaCtrl != null)
                    {
                        Team4HeadIcon[i].sprite = TheGameCtrl.CharaCenterInSceneTeam4[i].MainCharaCtrl.HeadIconImage.sprite;
                        Team4KillNum[i].text = TheGameCtrl.CharaInSceneTeam4KillNum[i].ToString();
                        Team4DeathNum[i].text = TheGameCtrl.CharaInSceneTeam4DeathNum[i].ToString();
                    }
                    
                }
                
            }

            Team4KillNumSum.text = TheGameCtrl.CharaInSceneTeam4KillNumSum.ToString();
        }
    }
    
    /// <summary>
    /// Unlike SkillButtonCtrl, platform values other than 1 and 2 leave TrueInputButton in its
    /// current state.
    /// </summary>
    public void TrueInputButtonCtrl()
    {
        if(TheGameCtrl != null)
        {
            if(TheGameCtrl.Platform == 1)
            {
                TrueInputButton.SetActive(false);
            }
            else if(TheGameCtrl.Platform == 2)
            {
                TrueInputButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Assigns b to the flag. The same pattern repeats for every DoButton method, so each is suited
    /// as a UI event target that passes the pressed state.
    /// </summary>
    public void DoButtonO(bool b)
    {
        if(b)
        {
            inputO = true;
        }
        else{ inputO = false;}
    }

    public void DoButtonJ(bool b)
    {
        if(b)
        {
            inputJ = true;
        }
        else{ inputJ = false;}
    }

    public void DoButtonK(bool b)
    {
        if(b)
        {
            inputK = true;
        }
        else{ inputK = false;}
    }

    public void DoButtonL(bool b)
    {
        if(b)
        {
            inputL = true;
        }
        else{ inputL = false;}
    }

    public void DoButtonU(bool b)
    {
        if(b)
        {
            inputU = true;
        }
        else{ inputU = false;}
    }

    public void DoButtonI(bool b)
    {
        if(b)
        {
            inputI = true;
        }
        else{ inputI = false;}
    }

    public void DoButtonH(bool b)
    {
        if(b)
        {
            inputH = true;
        }
        else{ inputH = false;}
    }

    public void DoButtonP(bool b)
    {
        if(b)
        {
            inputP = true;
        }
        else{ inputP = false;}
    }

    public void DoButtonQ(bool b)
    {
        if(b)
        {
            inputQ = true;
        }
        else{ inputQ = false;}
    }

    

    public void DoButtonE(bool b)
    {
        if(b)
        {
            inputE = true;
        }
        else{ inputE = false;}
    }

    /// <summary>
    /// Besides any other reader, this flag alone keeps the TAB scoreboard open in TABUICtrl.
    /// </summary>
    public void DoButtonTAB(bool b)
    {
        if(b)
        {
            inputTAB = true;
        }
        else{ inputTAB = false;}
    }
}
