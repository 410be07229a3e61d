/*
 * Manages one combatant slot that owns several character bodies in MainChara and keeps the chosen
 * one active. It also links the input sources, that body's CharaCtrl, and the HUD widgets held by
 * CameraFollow. Each Update it syncs settings from GameCtrl, counts down to a periodic asset
 * bundle unload, re-activates and caches the chosen body, and mirrors its stats and skill charges
 * into the HUD when the camera follows this center. It then pushes team and play mode down to the
 * body and fills spawn and map target positions from the map controller. Last, it writes the
 * shared input fields from one of three sources chosen by playMode: player one's keyboard and
 * on-screen controls, player two's axes, or a small AI. ChangeCharaState swaps bodies and carries
 * health, energy, shield, position and facing across.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields are grouped by Header for the Inspector. The input fields are rewritten every frame by
/// whichever of P1Input, P2Input or P3Input matches playMode, so values typed in by hand only
/// persist while no input method owns them.
/// </summary>
public class CharaCtrlCenter : MonoBehaviour
{
    //BasicPart
    [Header("BasicPart")]
    public GameCtrl TheGameCtrl;

    /// <summary>
    /// Bodies this center can switch between. Null slots are skipped by MainCharaStart, but the
    /// slot at MainCharaState is dereferenced every frame without a check, so that slot must hold
    /// an object.
    /// </summary>
    public GameObject[] MainChara;

    /// <summary>
    /// Index into MainChara of the body in use. It must stay within the array bounds;
    /// ChangeCharaState is the method that moves it while carrying stats over to the new body.
    /// </summary>
    public int MainCharaState = 0;

    /// <summary>
    /// Refreshed each frame by GetMainCharaCtrl. The HUD methods, GetMapPosInfo and P3Input all
    /// read it, and several of them do not check it for null.
    /// </summary>
    public CharaCtrl MainCharaCtrl;

    public float limitPosZ = 0;

    [Space]
    //BasicInfo
    [Header("BasicInfo")]

    

    public int gameMode = 0;

    /// <summary>
    /// Chooses the input writer: 1 reads player one's keyboard and on-screen controls, 2 reads the
    /// P2 axes and buttons, and 3 runs the AI in P3Input. Any other value leaves the input fields
    /// as they are. The value is also copied onto the active body each frame.
    /// </summary>
    public int playMode = 0;

    public int comLevel = 0;

    /// <summary>
    /// Teams 1 to 4 each pick their own spawn point and map target in GetMapPosInfo. The value is
    /// copied onto the active body every frame.
    /// </summary>
    public int team = 0;

    /// <summary>
    /// Overwritten every frame from GameCtrl whenever one is assigned, so a value set in the
    /// Inspector only holds without a GameCtrl.
    /// </summary>
    public bool UnlimitedFire = false;

    public bool MpSet = false;

    public bool ExpSet = false;

    /// <summary>
    /// Shown on the HUD by MainCharaUICtrl. Nothing in this class changes this counter or deathNum,
    /// so other code must update them.
    /// </summary>
    public int killNum = 0;

    public int deathNum = 0;

    /// <summary>
    /// The tmp fields hold a snapshot of the outgoing body only inside ChangeCharaState. They are
    /// filled and read within that one call and carry no meaning between swaps.
    /// </summary>
    private float tmpHp = 0;

    private float tmpMp = 0;

    private float tmpFireMp = 0;

    private float tmpSuperShield = 0;

    private float tmpPosX = 0;

    private float tmpPosY = 0;

    /// <summary>
    /// Facing value copied as-is to the incoming body, which then calls Direction1Flip to apply it
    /// visually.
    /// </summary>
    private int tmpDirection1 = 0;

    /// <summary>
    /// Outgoing and incoming bodies of the last swap. They are kept as fields but are only used
    /// inside ChangeCharaState.
    /// </summary>
    private CharaCtrl PreCharaCtrl;

    private CharaCtrl NextCharaCtrl;

    //DamageScalePart
    [Space]
    [Header("DamageScalePart")]
    public float addDamageScale = 0;

    public float addDefenceScale = 0;

    //InputPart
    [Space]
    [Header("InputPart")]
    public int inputHorizontal = 0;

    public int inputVertical = 0;

    /// <summary>
    /// Held-state button flags. In modes 1 and 2 each one is true on every frame its control is
    /// down. In mode 3 only inputK is written, from AI_isJump, and the rest keep their last values.
    /// </summary>
    public bool inputO = false;

    public bool inputJ = false;

    public bool inputK = false;

    public bool inputL = false;

    public bool inputU = false;

    public bool inputI = false;

    public bool inputH = false;

    public bool inputP = false;

    public bool inputQ = false;

    public bool inputE = false;

    /// <summary>
    /// Jump decision used by the AI. It is rerolled every AI_jumpCD seconds, and the target's
    /// height difference can also force it on or off.
    /// </summary>
    private bool AI_isJump = false;

    /// <summary>
    /// These timers accumulate frame time in P3Input and reset to zero when their roll fires.
    /// </summary>
    private float AI_jumpCD_tmp = 0;

    private float AI_zhuiJiCD_tmp = 0;

    //AIPart
    [Header("AIPart")]
    public bool isTargetCharaPos = false;

    /// <summary>
    /// Character target as x, y, z. P3Input reads index 2, so the array needs at least three
    /// entries; the same holds for TargetTowerPos and TargetMapPos.
    /// </summary>
    public float[] TargetCharaPos;

    public bool targetCharaCtrl_isProtect;

    /// <summary>
    /// When true, P3Input adds 0.5 to the chase chance on each roll.
    /// </summary>
    public bool targetCharaCtrl_isBeenHurt;

    /// <summary>
    /// Second-priority AI target, used only when there is no character target. Choosing it also
    /// forces the AI to chase.
    /// </summary>
    public bool isTargetTowerPos = false;

    public float[] TargetTowerPos;

    /// <summary>
    /// Set every frame by GetMapPosInfo when GameCtrl has a map controller, and cleared when it has
    /// none.
    /// </summary>
    public bool isTargetMapPos = false;

    /// <summary>
    /// GetMapPosInfo writes only elements 0 and 1, so element 2 keeps whatever height was set
    /// elsewhere.
    /// </summary>
    public float[] TargetMapPos;

    /// <summary>
    /// Target position minus the body's position, recomputed each AI frame. These offsets drive
    /// both steering and the jump checks.
    /// </summary>
    private float relativeTargetPosX = 0;

    private float relativeTargetPosY = 0;

    private float relativeTargetPosZ = 0;

    //UIPart
    [Space]
    [Header("UIPart")]
    public CameraFollow CameraFollow;

    /// <summary>
    /// On-screen stick read by P1Input. When it is null, only the keyboard axes are used.
    /// </summary>
    public ScrollCircle UIYaoGan;
    /// <summary>
    /// Skill icon images cached from the active body. A slot is replaced only when the body
    /// supplies an image, so a body without one leaves the previous body's icon in that slot.
    /// </summary>
    public Image imageDash;
    public Image imageJ;
    public Image imageK;
    public Image imageL;
    public Image imageU;
    public Image imageI;
    public Image imageH;
    public Image imageP;
    public Image imageJAir;
    public Image imageKAir;
    public Image imageLAir;
    public Image imageUAir;
    public Image imageIAir;
    public Image imageHAir;

    /// <summary>
    /// Whole-number copies of hp and maxHp used to build the health text.
    /// </summary>
    private int hpText = 0;

    private int maxHpText = 0;

    //CharaStatePart
    [Space]
    [Header("CharaStatePart")]
    public bool isFirstStart = true;

    //AssetBundlePart
    private float CDab;

    /// <summary>
    /// Arms the first asset bundle unload about two seconds out, then brings up the bodies.
    /// </summary>
    private void Start()
    {
        CDab = 2.0f;

        isFirstStart = true;

        MainCharaStart();
    }

    /// <summary>
    /// Initializes every body, then leaves only the chosen slot active.
    /// </summary>
    public void MainCharaStart()
    {
        // The first pass activates every non-null body and calls its public Start directly. This
        // initializes each body even though most are hidden right afterwards.
        for(int a = 0; a < MainChara.Length; a++)
        {
            if (MainChara[a] != null)
            {
                MainChara[a].SetActive(true);
                MainChara[a].GetComponent<CharaCtrl>().Start();
            }     
        }
        // The second pass hides every slot but MainCharaState, again skipping null slots.
        for (int a = 0; a < MainChara.Length; a++)
        {
            if (a == MainCharaState)
            {
                if (MainChara[a] != null)
                {
                    MainChara[a].SetActive(true);
                }
            }
            else
            {
                if (MainChara[a] != null)
                {
                    MainChara[a].SetActive(false);
                }
            }
                
        }
    }

    /// <summary>
    /// Clears one held-attack flag by letter. Only J, L, U, I, H, O and P are recognized, so K, Q,
    /// E or any other string change nothing. In modes 1 and 2 the live controls rewrite the flag on
    /// the next frame, so the cleared value only lasts if the control is up by then.
    /// </summary>
    public void StopAttack(string c)
    {
        if (c == "J")
        {
            inputJ = false;
        }
        if (c == "L")
        {
            inputL = false;
        }
        if (c == "U")
        {
            inputU = false;
        }
        if (c == "I")
        {
            inputI = false;
        }
        if (c == "H")
        {
            inputH = false;
        }
        if (c == "O")
        {
            inputO = false;
        }
        if (c == "P")
        {
            inputP = false;
        }
    }

    /// <summary>
    /// Order matters here. CameraFollow is picked up before the HUD gate checks it, and the body is
    /// activated and cached before anything reads MainCharaCtrl. Each input method checks playMode,
    /// so at most one writes the inputs in a frame; with playMode 1 or 2 and gameMode 4, none does.
    /// </summary>
    private void Update()
    {

        GetGameCtrlBasicInfo();

        ABunload();

        ChooseMainChara();

        GetMainCharaCtrl();

        // Both HUD methods dereference CameraFollow without checking it, so they only run when it
        // exists. Because GetGameCtrlBasicInfo runs first, a camera found this frame is used in
        // the same frame.
        if (CameraFollow != null)
        {
            MainCharaUICtrl();
            MainCharaSkillUICtrl();
        }

        MainCharaInfoUpdate();

        GetMapPosInfo();

        P1Input();

        P2Input();

        P3Input();
    }

    /// <summary>
    /// Copies shared settings from GameCtrl; with no GameCtrl assigned it does nothing.
    /// </summary>
    public void GetGameCtrlBasicInfo()
    {
        if (TheGameCtrl != null)
        {
            // CameraFollow is only taken while it is null. Once set, later changes to
            // GameCtrl.TargetCameraFollow are not picked up.
            if (CameraFollow == null)
            {
                if (TheGameCtrl.TargetCameraFollow != null)
                {
                    CameraFollow = TheGameCtrl.TargetCameraFollow;
                }
            }
            UnlimitedFire = TheGameCtrl.UnlimitedFire;
        }
    }

    /// <summary>
    /// A countdown driven by frame time. While CDab is at or above 0.02 it drops by deltaTime. Once
    /// it falls below, all loaded bundles are unloaded, unused assets are freed, and the timer is
    /// rearmed for 1200 seconds. With Start's 2.0 at 60 frames per second, the first unload comes
    /// on frame 119 (2.0 − 119/60 ≈ 0.017), then about every 1200 seconds. Each instance runs its
    /// own timer.
    /// </summary>
    public void ABunload()
    {
        if ( CDab >= 0.02f)
        {
            CDab -= Time.deltaTime;
        }
        else
        {
            // Passing true also destroys objects loaded from those bundles, so anything still
            // referencing them loses its asset.
            AssetBundle.UnloadAllAssetBundles(true);
            Resources.UnloadUnusedAssets();
            Debug.Log("Unload AB");
            CDab = 1200.0f;
        }
    }

    /// <summary>
    /// Re-activates the chosen body if anything hid it. There is no null or bounds check, so
    /// MainCharaState must point at a real slot.
    /// </summary>
    public void ChooseMainChara()
    {
        if (!MainChara[MainCharaState].activeSelf)
        {
            MainChara[MainCharaState].SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes the cache only when the body is active. Running right after ChooseMainChara, this
    /// normally picks up the current slot's CharaCtrl.
    /// </summary>
    public void GetMainCharaCtrl()
    {
        if (MainChara[MainCharaState].activeSelf)
        {
            MainCharaCtrl = MainChara[MainCharaState].GetComponent<CharaCtrl>();
        }
    }

    /// <summary>
    /// Swaps the active body to slot a and hands the new body the old one's health, energy, fire
    /// energy, shield, x/y position and facing.
    /// </summary>
    public void ChangeCharaState(int a)
    {
        // Clears isFirstStart, so it only stays true until the first swap.
        isFirstStart = false;

        // Snapshot taken before anything is hidden, while the outgoing body still holds its live
        // values.
        PreCharaCtrl = MainChara[MainCharaState].GetComponent<CharaCtrl>();
        tmpHp = PreCharaCtrl.hp;
        tmpMp = PreCharaCtrl.mp;
        tmpFireMp = PreCharaCtrl.fireMp;
        tmpSuperShield = PreCharaCtrl.superShield;
        tmpPosX = PreCharaCtrl.transform.position.x;
        tmpPosY = PreCharaCtrl.transform.position.y;
        tmpDirection1 = PreCharaCtrl.direction1;
        // The outgoing body is hidden before the index changes. If a equals the current index, the
        // activeSelf check below still sees an inactive body and restores it instead of skipping
        // it.
        MainChara[MainCharaState].SetActive(false);

        MainCharaState = a;

        NextCharaCtrl = MainChara[MainCharaState].GetComponent<CharaCtrl>();
        // Values are transferred only when the incoming body is inactive. A target that is already
        // active keeps its own stats and position, and the outgoing body stays hidden.
        if (!MainChara[MainCharaState].activeSelf)
        {
            // Assigning a Vector2 to a Vector3 position sets z to 0.
            NextCharaCtrl.transform.position = new Vector2(tmpPosX, tmpPosY);
            NextCharaCtrl.ImmediateSetHpAndMp(tmpHp, tmpMp);
            NextCharaCtrl.ImmediateSetFireMp(tmpFireMp);
            NextCharaCtrl.ImmediateSetSuperShield(tmpSuperShield);
            NextCharaCtrl.direction1 = tmpDirection1;
            // Facing is set as a value first, then applied.
            NextCharaCtrl.Direction1Flip();
            // Activation comes last, so the body is shown only after its position and stats are
            // set.
            MainChara[MainCharaState].SetActive(true);
        }
    }

    /// <summary>
    /// Only the center the camera follows writes the shared HUD, so several centers can run without
    /// overwriting each other's bars. MainCharaCtrl is used without a null check.
    /// </summary>
    public void MainCharaUICtrl()
    {
        if(this.CameraFollow.TargetCharaCenter == this)
        {
            if (MainCharaCtrl.HeadIconImage != null)
            {
                this.CameraFollow.HeadIconImage.sprite = MainCharaCtrl.HeadIconImage.sprite;
            }

            // Fill amounts are plain ratios; for example, hp 40 of maxHp 160 gives 0.25.
            this.CameraFollow.Hp.fillAmount = MainCharaCtrl.hp / MainCharaCtrl.maxHp;

            // Stamina at or below zero is shown as an empty bar rather than computing a ratio.
            if (MainCharaCtrl.stamina <= 0.0f)
            {
                this.CameraFollow.Stamina.fillAmount = 0.0f;
            }
            else
            {
                this.CameraFollow.Stamina.fillAmount = MainCharaCtrl.stamina / MainCharaCtrl.maxStamina;
            }

            // Casting truncates, so hp 57.8 with maxHp 100 displays as 57/100.
            hpText = (int)MainCharaCtrl.hp;
            maxHpText = (int)MainCharaCtrl.maxHp;

            this.CameraFollow.HpRatio.text = hpText.ToString() + "/" + maxHpText.ToString();

            this.CameraFollow.CharaName.text = MainCharaCtrl.CharaName;

            // Shield is measured against max health and capped at a full bar. For example,
            // superShield 150 with maxHp 100 gives 1.5 and is shown as 1.0, while 30 gives 0.3.
            if (MainCharaCtrl.superShield / MainCharaCtrl.maxHp >= 1.0f)
            {
                this.CameraFollow.Shield.fillAmount = 1.0f;
            }
            else
            {
                this.CameraFollow.Shield.fillAmount = MainCharaCtrl.superShield / MainCharaCtrl.maxHp;
            }
                 
            this.CameraFollow.Mp.fillAmount = MainCharaCtrl.mp / MainCharaCtrl.maxMp;
            this.CameraFollow.FireMp.fillAmount = MainCharaCtrl.fireMp / MainCharaCtrl.maxFireMp;


            // The kill and death texts are updated only when both widgets exist.
            if(this.CameraFollow.textKillNum != null && this.CameraFollow.textDeathNum != null)
            {
                this.CameraFollow.textKillNum.text = killNum.ToString();
                this.CameraFollow.textDeathNum.text = deathNum.ToString();
            }
        }
    }

    /// <summary>
    /// First caches the body's skill icons, then, for the followed center only, copies icons,
    /// charge counts, cooldown fills and fire gauges into one of two HUD widget sets. Which set is
    /// used depends on the platform, and whether ground or air skills are shown depends on the
    /// body's state.
    /// </summary>
    public void MainCharaSkillUICtrl()
    {
        // Each icon is copied only when the body has one. After a swap, a slot the new body leaves
        // empty keeps the previous body's image.
        if (MainCharaCtrl.imageDash != null)
        {
            imageDash = MainCharaCtrl.imageDash;
        }
        if (MainCharaCtrl.imageJ != null)
        {
            imageJ = MainCharaCtrl.imageJ;
        }
        if (MainCharaCtrl.imageK != null)
        {
            imageK = MainCharaCtrl.imageK;
        }
        if (MainCharaCtrl.imageL != null)
        {
            imageL = MainCharaCtrl.imageL;
        }
        if (MainCharaCtrl.imageU != null)
        {
            imageU = MainCharaCtrl.imageU;
        }
        if (MainCharaCtrl.imageI != null)
        {
            imageI = MainCharaCtrl.imageI;
        }
        if (MainCharaCtrl.imageH != null)
        {
            imageH = MainCharaCtrl.imageH;
        }
        if (MainCharaCtrl.imageP != null)
        {
            imageP = MainCharaCtrl.imageP;
        }

        if (MainCharaCtrl.imageJAir != null)
        {
            imageJAir = MainCharaCtrl.imageJAir;
        }
        if (MainCharaCtrl.imageLAir != null)
        {
            imageLAir = MainCharaCtrl.imageLAir;
        }
        if (MainCharaCtrl.imageUAir != null)
        {
            imageUAir = MainCharaCtrl.imageUAir;
        }
        if (MainCharaCtrl.imageIAir != null)
        {
            imageIAir = MainCharaCtrl.imageIAir;
        }
        if (MainCharaCtrl.imageHAir != null)
        {
            imageHAir = MainCharaCtrl.imageHAir;
        }

        // Only the followed center with a GameCtrl and a body updates the skill HUD. The icon
        // caching above runs regardless of this check.
        if (this.CameraFollow.TargetCharaCenter == this && TheGameCtrl != null && MainCharaCtrl != null)
        {
            
            // Platform 1 drives the widgets suffixed _Win; any other value drives the unsuffixed
            // set, with the same layout and rules.
            if(TheGameCtrl.Platform == 1)
            {
                // Each widget group updates only when all its parts exist. If no icon is cached,
                // the icon is left alone, but the count and cooldown still update.
                if (this.CameraFollow.imageDash_Win != null && this.CameraFollow.imageDashCD_Win != null && this.CameraFollow.textDash_Win != null)
                {
                    if (imageDash != null)
                    {
                        this.CameraFollow.imageDash_Win.sprite = imageDash.sprite;
                        this.CameraFollow.imageDash_Win.color = imageDash.color;
                    }
                    this.CameraFollow.textDash_Win.text = MainCharaCtrl.dashNum.ToString();
                    // The cooldown overlay shows the recharge ratio only while charges are below
                    // max, and is cleared to 0 at full charges. For example, 1 of 2 dashes with
                    // dashCD_ratio 0.6 shows a 0.6 fill; 2 of 2 shows 0.
                    if (MainCharaCtrl.dashNum < MainCharaCtrl.maxDashNum)
                    {
                        this.CameraFollow.imageDashCD_Win.fillAmount = MainCharaCtrl.dashCD_ratio;
                    }
                    else
                    {
                        this.CameraFollow.imageDashCD_Win.fillAmount = 0.0f;
                    }
                }
                // The ground set is shown when the body is not in its air-attack state and posZ is
                // at most 5; otherwise the air set is shown. Dash is updated in both cases, before
                // this split.
                if (MainCharaCtrl.isAttackableAir == false && MainCharaCtrl.posZ <= 5.0f)
                {
                    if (this.CameraFollow.imageJ_Win != null && this.CameraFollow.imageJCD_Win != null && this.CameraFollow.textJ_Win != null)
                    {
                        if (imageJ != null)
                        {
                            this.CameraFollow.imageJ_Win.sprite = imageJ.sprite;
                            this.CameraFollow.imageJ_Win.color = imageJ.color;
                        }
                        this.CameraFollow.textJ_Win.text = MainCharaCtrl.jNum.ToString();
                        if (MainCharaCtrl.jNum < MainCharaCtrl.maxJNum)
                        {
                            this.CameraFollow.imageJCD_Win.fillAmount = MainCharaCtrl.jCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageJCD_Win.fillAmount = 0.0f;
                        }
                    }
                    // K only swaps its icon; it has no count, cooldown or fire gauge here.
                    if (imageK != null && this.CameraFollow.imageK_Win != null)
                    {
                        this.CameraFollow.imageK_Win.sprite = imageK.sprite;
                        this.CameraFollow.imageK_Win.color = imageK.color;
                    }
                    if (this.CameraFollow.imageL_Win != null && this.CameraFollow.imageLCD_Win != null && this.CameraFollow.textL_Win != null)
                    {
                        if (imageL != null)
                        {
                            this.CameraFollow.imageL_Win.sprite = imageL.sprite;
                            this.CameraFollow.imageL_Win.color = imageL.color;
                        }
                        this.CameraFollow.textL_Win.text = MainCharaCtrl.lNum.ToString();
                        if (MainCharaCtrl.lNum < MainCharaCtrl.maxLNum)
                        {
                            this.CameraFollow.imageLCD_Win.fillAmount = MainCharaCtrl.lCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageLCD_Win.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageU_Win != null && this.CameraFollow.imageUCD_Win != null && this.CameraFollow.textU_Win != null)
                    {
                        if (imageU != null)
                        {
                            this.CameraFollow.imageU_Win.sprite = imageU.sprite;
                            this.CameraFollow.imageU_Win.color = imageU.color;
                        }
                        this.CameraFollow.textU_Win.text = MainCharaCtrl.uNum.ToString();
                        if (MainCharaCtrl.uNum < MainCharaCtrl.maxUNum)
                        {
                            this.CameraFollow.imageUCD_Win.fillAmount = MainCharaCtrl.uCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageUCD_Win.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageI_Win != null && this.CameraFollow.imageICD_Win != null && this.CameraFollow.textI_Win != null)
                    {
                        if (imageI != null)
                        {
                            this.CameraFollow.imageI_Win.sprite = imageI.sprite;
                            this.CameraFollow.imageI_Win.color = imageI.color;
                        }
                        this.CameraFollow.textI_Win.text = MainCharaCtrl.iNum.ToString();
                        if (MainCharaCtrl.iNum < MainCharaCtrl.maxINum)
                        {
                            this.CameraFollow.imageICD_Win.fillAmount = MainCharaCtrl.iCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageICD_Win.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageH_Win != null && this.CameraFollow.imageHCD_Win != null && this.CameraFollow.textH_Win != null && this.CameraFollow.imageHFire_Win != null)
                    {
                        if (imageH != null)
                        {
                            this.CameraFollow.imageH_Win.sprite = imageH.sprite;
                            this.CameraFollow.imageH_Win.color = imageH.color;
                        }
                        this.CameraFollow.textH_Win.text = MainCharaCtrl.hNum.ToString();
                        if (MainCharaCtrl.hNum < MainCharaCtrl.maxHNum)
                        {
                            this.CameraFollow.imageHCD_Win.fillAmount = MainCharaCtrl.hCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageHCD_Win.fillAmount = 0.0f;
                        }
                        // Fire gauge is fireMp over the skill's cost. For example, 30 fireMp
                        // against hFireMp 60 fills half. Values at or above the cost give a ratio
                        // of 1 or more, which Image.fillAmount clamps to a full bar.
                        this.CameraFollow.imageHFire_Win.fillAmount = MainCharaCtrl.fireMp / MainCharaCtrl.hFireMp;
                    }

                    if (this.CameraFollow.imageP_Win != null && this.CameraFollow.imagePCD_Win != null && this.CameraFollow.textP_Win != null && this.CameraFollow.imagePFire_Win != null)
                    {
                        if (imageP != null)
                        {
                            this.CameraFollow.imageP_Win.sprite = imageP.sprite;
                            this.CameraFollow.imageP_Win.color = imageP.color;
                        }
                        this.CameraFollow.textP_Win.text = MainCharaCtrl.pNum.ToString();
                        if (MainCharaCtrl.pNum < MainCharaCtrl.maxPNum)
                        {
                            this.CameraFollow.imagePCD_Win.fillAmount = MainCharaCtrl.pCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imagePCD_Win.fillAmount = 0.0f;
                        }
                        this.CameraFollow.imagePFire_Win.fillAmount = MainCharaCtrl.fireMp / MainCharaCtrl.pFireMp;
                    }
                }
                else
                {
                    if (this.CameraFollow.imageJAir_Win != null && this.CameraFollow.imageJAirCD_Win != null && this.CameraFollow.textJAir_Win != null)
                    {
                        if (imageJAir != null)
                        {
                            this.CameraFollow.imageJAir_Win.sprite = imageJAir.sprite;
                            this.CameraFollow.imageJAir_Win.color = imageJAir.color;
                        }
                        this.CameraFollow.textJAir_Win.text = MainCharaCtrl.jAirNum.ToString();
                        if (MainCharaCtrl.jAirNum < MainCharaCtrl.maxJAirNum)
                        {
                            this.CameraFollow.imageJAirCD_Win.fillAmount = MainCharaCtrl.jAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageJAirCD_Win.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageLAir_Win != null && this.CameraFollow.imageLAirCD_Win != null && this.CameraFollow.textLAir_Win != null)
                    {
                        if (imageLAir != null)
                        {
                            this.CameraFollow.imageLAir_Win.sprite = imageLAir.sprite;
                            this.CameraFollow.imageLAir_Win.color = imageLAir.color;
                        }
                        this.CameraFollow.textLAir_Win.text = MainCharaCtrl.lAirNum.ToString();
                        if (MainCharaCtrl.lAirNum < MainCharaCtrl.maxLAirNum)
                        {
                            this.CameraFollow.imageLAirCD_Win.fillAmount = MainCharaCtrl.lAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageLAirCD_Win.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageUAir_Win != null && this.CameraFollow.imageUAirCD_Win != null && this.CameraFollow.textUAir_Win != null)
                    {
                        if (imageUAir != null)
                        {
                            this.CameraFollow.imageUAir_Win.sprite = imageUAir.sprite;
                            this.CameraFollow.imageUAir_Win.color = imageUAir.color;
                        }
                        this.CameraFollow.textUAir_Win.text = MainCharaCtrl.uAirNum.ToString();
                        if (MainCharaCtrl.uAirNum < MainCharaCtrl.maxUAirNum)
                        {
                            this.CameraFollow.imageUAirCD_Win.fillAmount = MainCharaCtrl.uAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageUAirCD_Win.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageIAir_Win != null && this.CameraFollow.imageIAirCD_Win != null && this.CameraFollow.textIAir_Win != null)
                    {
                        if (imageIAir != null)
                        {
                            this.CameraFollow.imageIAir_Win.sprite = imageIAir.sprite;
                            this.CameraFollow.imageIAir_Win.color = imageIAir.color;
                        }
                        this.CameraFollow.textIAir_Win.text = MainCharaCtrl.iAirNum.ToString();
                        if (MainCharaCtrl.iAirNum < MainCharaCtrl.maxIAirNum)
                        {
                            this.CameraFollow.imageIAirCD_Win.fillAmount = MainCharaCtrl.iAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageIAirCD_Win.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageHAir_Win != null && this.CameraFollow.imageHAirCD_Win != null && this.CameraFollow.textHAir_Win != null && this.CameraFollow.imageHAirFire_Win != null)
                    {
                        if (imageHAir != null)
                        {
                            this.CameraFollow.imageHAir_Win.sprite = imageHAir.sprite;
                            this.CameraFollow.imageHAir_Win.color = imageHAir.color;
                        }
                        this.CameraFollow.textHAir_Win.text = MainCharaCtrl.hAirNum.ToString();
                        if (MainCharaCtrl.hAirNum < MainCharaCtrl.maxHAirNum)
                        {
                            this.CameraFollow.imageHAirCD_Win.fillAmount = MainCharaCtrl.hAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageHAirCD_Win.fillAmount = 0.0f;
                        }
                        this.CameraFollow.imageHAirFire_Win.fillAmount = MainCharaCtrl.fireMp / MainCharaCtrl.hAirFireMp;
                    }
                }
            }
            else
            {
                // Same dash, ground and air logic as the _Win branch, writing the unsuffixed
                // widgets instead.
                if (this.CameraFollow.imageDash != null && this.CameraFollow.imageDashCD != null && this.CameraFollow.textDash != null)
                {
                    if (imageDash != null)
                    {
                        this.CameraFollow.imageDash.sprite = imageDash.sprite;
                        this.CameraFollow.imageDash.color = imageDash.color;
                    }
                    this.CameraFollow.textDash.text = MainCharaCtrl.dashNum.ToString();
                    if (MainCharaCtrl.dashNum < MainCharaCtrl.maxDashNum)
                    {
                        this.CameraFollow.imageDashCD.fillAmount = MainCharaCtrl.dashCD_ratio;
                    }
                    else
                    {
                        this.CameraFollow.imageDashCD.fillAmount = 0.0f;
                    }
                }
                // Same ground and air split as above: not air-attackable and posZ at most 5
                // selects the ground widgets.
                if (MainCharaCtrl.isAttackableAir == false && MainCharaCtrl.posZ <= 5.0f)
                {
                    if (this.CameraFollow.imageJ != null && this.CameraFollow.imageJCD != null && this.CameraFollow.textJ != null)
                    {
                        if (imageJ != null)
                        {
                            this.CameraFollow.imageJ.sprite = imageJ.sprite;
                            this.CameraFollow.imageJ.color = imageJ.color;
                        }
                        this.CameraFollow.textJ.text = MainCharaCtrl.jNum.ToString();
                        if (MainCharaCtrl.jNum < MainCharaCtrl.maxJNum)
                        {
                            this.CameraFollow.imageJCD.fillAmount = MainCharaCtrl.jCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageJCD.fillAmount = 0.0f;
                        }
                    }
                    if (imageK != null && this.CameraFollow.imageK != null)
                    {
                        this.CameraFollow.imageK.sprite = imageK.sprite;
                        this.CameraFollow.imageK.color = imageK.color;
                    }
                    if (this.CameraFollow.imageL != null && this.CameraFollow.imageLCD != null && this.CameraFollow.textL != null)
                    {
                        if (imageL != null)
                        {
                            this.CameraFollow.imageL.sprite = imageL.sprite;
                            this.CameraFollow.imageL.color = imageL.color;
                        }
                        this.CameraFollow.textL.text = MainCharaCtrl.lNum.ToString();
                        if (MainCharaCtrl.lNum < MainCharaCtrl.maxLNum)
                        {
                            this.CameraFollow.imageLCD.fillAmount = MainCharaCtrl.lCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageLCD.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageU != null && this.CameraFollow.imageUCD != null && this.CameraFollow.textU != null)
                    {
                        if (imageU != null)
                        {
                            this.CameraFollow.imageU.sprite = imageU.sprite;
                            this.CameraFollow.imageU.color = imageU.color;
                        }
                        this.CameraFollow.textU.text = MainCharaCtrl.uNum.ToString();
                        if (MainCharaCtrl.uNum < MainCharaCtrl.maxUNum)
                        {
                            this.CameraFollow.imageUCD.fillAmount = MainCharaCtrl.uCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageUCD.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageI != null && this.CameraFollow.imageICD != null && this.CameraFollow.textI != null)
                    {
                        if (imageI != null)
                        {
                            this.CameraFollow.imageI.sprite = imageI.sprite;
                            this.CameraFollow.imageI.color = imageI.color;
                        }
                        this.CameraFollow.textI.text = MainCharaCtrl.iNum.ToString();
                        if (MainCharaCtrl.iNum < MainCharaCtrl.maxINum)
                        {
                            this.CameraFollow.imageICD.fillAmount = MainCharaCtrl.iCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageICD.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageH != null && this.CameraFollow.imageHCD != null && this.CameraFollow.textH != null && this.CameraFollow.imageHFire != null)
                    {
                        if (imageH != null)
                        {
                            this.CameraFollow.imageH.sprite = imageH.sprite;
                            this.CameraFollow.imageH.color = imageH.color;
                        }
                        this.CameraFollow.textH.text = MainCharaCtrl.hNum.ToString();
                        if (MainCharaCtrl.hNum < MainCharaCtrl.maxHNum)
                        {
                            this.CameraFollow.imageHCD.fillAmount = MainCharaCtrl.hCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageHCD.fillAmount = 0.0f;
                        }
                        this.CameraFollow.imageHFire.fillAmount = MainCharaCtrl.fireMp / MainCharaCtrl.hFireMp;
                    }
                    if (this.CameraFollow.imageP != null && this.CameraFollow.imagePCD != null && this.CameraFollow.textP != null && this.CameraFollow.imagePFire != null)
                    {
                        if (imageP != null)
                        {
                            this.CameraFollow.imageP.sprite = imageP.sprite;
                            this.CameraFollow.imageP.color = imageP.color;
                        }
                        this.CameraFollow.textP.text = MainCharaCtrl.pNum.ToString();
                        if (MainCharaCtrl.pNum < MainCharaCtrl.maxPNum)
                        {
                            this.CameraFollow.imagePCD.fillAmount = MainCharaCtrl.pCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imagePCD.fillAmount = 0.0f;
                        }
                        this.CameraFollow.imagePFire.fillAmount = MainCharaCtrl.fireMp / MainCharaCtrl.pFireMp;
                    }
                }
                else
                {
                    // Air widgets of the unsuffixed set, updated under the same all-parts-present
                    // rule.
                    if (this.CameraFollow.imageJAir != null && this.CameraFollow.imageJAirCD != null && this.CameraFollow.textJAir != null)
                    {
                        if (imageJAir != null)
                        {
                            this.CameraFollow.imageJAir.sprite = imageJAir.sprite;
                            this.CameraFollow.imageJAir.color = imageJAir.color;
                        }
                        this.CameraFollow.textJAir.text = MainCharaCtrl.jAirNum.ToString();
                        if (MainCharaCtrl.jAirNum < MainCharaCtrl.maxJAirNum)
                        {
                            this.CameraFollow.imageJAirCD.fillAmount = MainCharaCtrl.jAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageJAirCD.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageLAir != null && this.CameraFollow.imageLAirCD != null && this.CameraFollow.textLAir != null)
                    {
                        if (imageLAir != null)
                        {
                            this.CameraFollow.imageLAir.sprite = imageLAir.sprite;
                            this.CameraFollow.imageLAir.color = imageLAir.color;
                        }
                        this.CameraFollow.textLAir.text = MainCharaCtrl.lAirNum.ToString();
                        if (MainCharaCtrl.lAirNum < MainCharaCtrl.maxLAirNum)
                        {
                            this.CameraFollow.imageLAirCD.fillAmount = MainCharaCtrl.lAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageLAirCD.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageUAir != null && this.CameraFollow.imageUAirCD != null && this.CameraFollow.textUAir != null)
                    {
                        if (imageUAir != null)
                        {
                            this.CameraFollow.imageUAir.sprite = imageUAir.sprite;
                            this.CameraFollow.imageUAir.color = imageUAir.color;
                        }
                        this.CameraFollow.textUAir.text = MainCharaCtrl.uAirNum.ToString();
                        if (MainCharaCtrl.uAirNum < MainCharaCtrl.maxUAirNum)
                        {
                            this.CameraFollow.imageUAirCD.fillAmount = MainCharaCtrl.uAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageUAirCD.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageIAir != null && this.CameraFollow.imageIAirCD != null && this.CameraFollow.textIAir != null)
                    {
                        if (imageIAir != null)
                        {
                            this.CameraFollow.imageIAir.sprite = imageIAir.sprite;
                            this.CameraFollow.imageIAir.color = imageIAir.color;
                        }
                        this.CameraFollow.textIAir.text = MainCharaCtrl.iAirNum.ToString();
                        if (MainCharaCtrl.iAirNum < MainCharaCtrl.maxIAirNum)
                        {
                            this.CameraFollow.imageIAirCD.fillAmount = MainCharaCtrl.iAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageIAirCD.fillAmount = 0.0f;
                        }
                    }
                    if (this.CameraFollow.imageHAir != null && this.CameraFollow.imageHAirCD != null && this.CameraFollow.textHAir != null && this.CameraFollow.imageHAirFire != null)
                    {
                        if (imageHAir != null)
                        {
                            this.CameraFollow.imageHAir.sprite = imageHAir.sprite;
                            this.CameraFollow.imageHAir.color = imageHAir.color;
                        }
                        this.CameraFollow.textHAir.text = MainCharaCtrl.hAirNum.ToString();
                        if (MainCharaCtrl.hAirNum < MainCharaCtrl.maxHAirNum)
                        {
                            this.CameraFollow.imageHAirCD.fillAmount = MainCharaCtrl.hAirCD_ratio;
                        }
                        else
                        {
                            this.CameraFollow.imageHAirCD.fillAmount = 0.0f;
                        }
                        this.CameraFollow.imageHAirFire.fillAmount = MainCharaCtrl.fireMp / MainCharaCtrl.hAirFireMp;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Copied every frame, so a freshly swapped body takes this center's team and play mode at
    /// once.
    /// </summary>
    public void MainCharaInfoUpdate()
    {
        if (MainCharaCtrl != null)
        {
            MainCharaCtrl.team = team;

            MainCharaCtrl.playMode = playMode;
        }
    }

    /// <summary>
    /// For teams 1 to 4, writes the body's spawn point and the AI's map target x and y from the map
    /// controller every frame. MainCharaCtrl is used without a null check.
    /// </summary>
    public void GetMapPosInfo()
    {
        if (TheGameCtrl != null)
        {
            if (TheGameCtrl.TheMapCtrl != null)
            {
                // Each team reads its own pair of spawn and target transforms, so moving those
                // transforms at runtime is followed on the next frame.
                if (team == 1)
                {
                    MainCharaCtrl.BornPosX = TheGameCtrl.TheMapCtrl.CharaTeam1Pos.position.x;
                    MainCharaCtrl.BornPosY = TheGameCtrl.TheMapCtrl.CharaTeam1Pos.position.y;

                    this.TargetMapPos[0] = TheGameCtrl.TheMapCtrl.Team1TargetMapPos.position.x;
                    this.TargetMapPos[1] = TheGameCtrl.TheMapCtrl.Team1TargetMapPos.position.y;
                }
                else if (team == 2)
                {
                    MainCharaCtrl.BornPosX = TheGameCtrl.TheMapCtrl.CharaTeam2Pos.position.x;
                    MainCharaCtrl.BornPosY = TheGameCtrl.TheMapCtrl.CharaTeam2Pos.position.y;

                    this.TargetMapPos[0] = TheGameCtrl.TheMapCtrl.Team2TargetMapPos.position.x;
                    this.TargetMapPos[1] = TheGameCtrl.TheMapCtrl.Team2TargetMapPos.position.y;
                }
                else if (team == 3)
                {
                    MainCharaCtrl.BornPosX= TheGameCtrl.TheMapCtrl.CharaTeam3Pos.position.x;
                    MainCharaCtrl.BornPosY = TheGameCtrl.TheMapCtrl.CharaTeam3Pos.position.y;

                    this.TargetMapPos[0] = TheGameCtrl.TheMapCtrl.Team3TargetMapPos.position.x;
                    this.TargetMapPos[1] = TheGameCtrl.TheMapCtrl.Team3TargetMapPos.position.y;
                }
                else if (team == 4)
                {
                    MainCharaCtrl.BornPosX = TheGameCtrl.TheMapCtrl.CharaTeam4Pos.position.x;
                    MainCharaCtrl.BornPosY = TheGameCtrl.TheMapCtrl.CharaTeam4Pos.position.y;

                    this.TargetMapPos[0] = TheGameCtrl.TheMapCtrl.Team4TargetMapPos.position.x;
                    this.TargetMapPos[1] = TheGameCtrl.TheMapCtrl.Team4TargetMapPos.position.y;
                }
                // Set even when team is outside 1 to 4. In that case TargetMapPos keeps its old
                // values and BornPos is left untouched.
                this.isTargetMapPos = true;
            }
            else
            {
                this.isTargetMapPos = false;
            }
        
        
        }
    }

    /// <summary>
    /// Player one input, used when playMode is 1 and gameMode is not 4. It turns the keyboard axes
    /// or the on-screen stick into an eight-way digital direction, and ORs physical buttons with
    /// on-screen button flags.
    /// </summary>
    public void P1Input()
    {
        if(playMode == 1 && gameMode != 4)
        {
            if(UIYaoGan != null)
            {
                // Ratio thresholds that split the stick into eight direction sectors. A straight
                // direction needs the off-axis part at most 0.414 of the main axis; a diagonal
                // needs the other axis between 0.414 and 2.414 times the first. For example, stick
                // (0.8, 0.3) gives 0.414 × 0.8 = 0.33 ≥ 0.3, so right. Stick (0.6, 0.6) gives 0.25
                // < 0.6 < 1.45, with both parts ≥ 0.25, so up-right.
                float R22 = 0.414f;
                float R67 = 2.414f;
                // Each branch accepts either the keyboard axes or the stick, and the first
                // matching branch wins. The keyboard test truncates GetAxis, so only a fully
                // pressed axis counts as 1 or -1; 0.9 becomes 0. Straight directions also need the
                // stick at least 0.4 along their axis, and diagonals at least 0.25 on both.
                if(((int)Input.GetAxis("Horizontal") == 1 && (int)Input.GetAxis("Vertical") == 0) || (UIYaoGan.m_ForceVector.x >= 0.4f && R22 * UIYaoGan.m_ForceVector.x >= Mathf.Abs(UIYaoGan.m_ForceVector.y)))
                {
                    inputHorizontal = 1;
                    inputVertical = 0;
                }
                else if (((int)Input.GetAxis("Horizontal") == 1 && (int)Input.GetAxis("Vertical") == 1) || (UIYaoGan.m_ForceVector.x >= 0.25f && UIYaoGan.m_ForceVector.y >= 0.25f && R22 * UIYaoGan.m_ForceVector.x < UIYaoGan.m_ForceVector.y && R67 * UIYaoGan.m_ForceVector.x > UIYaoGan.m_ForceVector.y))
                {
                    inputHorizontal = 1;
                    inputVertical = 1;
                }
                else if (((int)Input.GetAxis("Horizontal") == 0 && (int)Input.GetAxis("Vertical") == 1) || (UIYaoGan.m_ForceVector.y >= 0.4f && R22 * UIYaoGan.m_ForceVector.y >= Mathf.Abs(UIYaoGan.m_ForceVector.x)))
                {
                    inputHorizontal = 0;
                    inputVertical = 1;
                }
                else if (((int)Input.GetAxis("Horizontal") == -1 && (int)Input.GetAxis("Vertical") == 1) || (-UIYaoGan.m_ForceVector.x >= 0.25f && UIYaoGan.m_ForceVector.y >= 0.25f && -R22 * UIYaoGan.m_ForceVector.x < UIYaoGan.m_ForceVector.y && -R67 * UIYaoGan.m_ForceVector.x > UIYaoGan.m_ForceVector.y))
                {
                    inputHorizontal = -1;
                    inputVertical = 1;
                }
                else if (((int)Input.GetAxis("Horizontal") == -1 && (int)Input.GetAxis("Vertical") == 0) || (-UIYaoGan.m_ForceVector.x >= 0.4f && -R22 * UIYaoGan.m_ForceVector.x >= Mathf.Abs(UIYaoGan.m_ForceVector.y)))
                {
                    inputHorizontal = -1;
                    inputVertical = 0;
                }
                else if (((int)Input.GetAxis("Horizontal") == -1 && (int)Input.GetAxis("Vertical") == -1) || (-UIYaoGan.m_ForceVector.x >= 0.25f && -UIYaoGan.m_ForceVector.y >= 0.25f && R22 * UIYaoGan.m_ForceVector.x > UIYaoGan.m_ForceVector.y && R67 * UIYaoGan.m_ForceVector.x < UIYaoGan.m_ForceVector.y))
                {
                    inputHorizontal = -1;
                    inputVertical = -1;
                }
                else if (((int)Input.GetAxis("Horizontal") == 0 && (int)Input.GetAxis("Vertical") == -1) || (-UIYaoGan.m_ForceVector.y >= 0.4f && -R22 * UIYaoGan.m_ForceVector.y >= Mathf.Abs(UIYaoGan.m_ForceVector.x)))
                {
                    inputHorizontal = 0;
                    inputVertical = -1;
                }
                else if (((int)Input.GetAxis("Horizontal") == 1 && (int)Input.GetAxis("Vertical") == -1) || (UIYaoGan.m_ForceVector.x >= 0.25f && -UIYaoGan.m_ForceVector.y >= 0.25f && R22 * UIYaoGan.m_ForceVector.x < -UIYaoGan.m_ForceVector.y && R67 * UIYaoGan.m_ForceVector.x > -UIYaoGan.m_ForceVector.y))
                {
                    inputHorizontal = 1;
                    inputVertical = -1;
                }
                else
                {
                    // A stick in the dead zone or outside every sector, with no full keyboard
                    // axis, gives no movement.
                    inputHorizontal = 0;
                    inputVertical = 0;
                }
            }
            else
            {
                // Without an on-screen stick only the keyboard axes are read, truncated the same
                // way, so a partly pressed axis gives 0.
                inputHorizontal = (int)Input.GetAxis("Horizontal");
                inputVertical = (int)Input.GetAxis("Vertical");
            }

            

            // Each button flag is true if the physical button or the matching on-screen flag in
            // CameraFollow is down. Without a CameraFollow this block is skipped and the flags
            // keep their previous values.
            if (this.CameraFollow != null)
            {
                if ((Input.GetButton("O")) || this.CameraFollow.inputO == true)
                {
                    inputO = true;
                }
                else
                {
                    inputO = false;
                }

                if ((Input.GetButton("J")) || this.CameraFollow.inputJ == true)
                {
                    inputJ = true;
                }
                else
                {
                    inputJ = false;
                }

                if ((Input.GetButton("K")) || this.CameraFollow.inputK == true)
                {
                    inputK = true;
                }
                else
                {
                    inputK = false;
                }

                if ((Input.GetButton("L")) || this.CameraFollow.inputL == true)
                {
                    inputL = true;
                }
                else
                {
                    inputL = false;
                }

                if ((Input.GetButton("U")) || this.CameraFollow.inputU == true)
                {
                    inputU = true;
                }
                else
                {
                    inputU = false;
                }

                if ((Input.GetButton("I")) || this.CameraFollow.inputI == true)
                {
                    inputI = true;
                }
                else
                {
                    inputI = false;
                }

                if ((Input.GetButton("H")) || this.CameraFollow.inputH == true)
                {
                    inputH = true;
                }
                else
                {
                    inputH = false;
                }

                if ((Input.GetButton("P")) || this.CameraFollow.inputP == true)
                {
                    inputP = true;
                }
                else
                {
                    inputP = false;
                }

                if ((Input.GetButton("Q")) || this.CameraFollow.inputQ == true)
                {
                    inputQ = true;
                }
                else
                {
                    inputQ = false;
                }

                if ((Input.GetButton("E")) || this.CameraFollow.inputE == true)
                {
                    inputE = true;
                }
                else
                {
                    inputE = false;
                }
            }
        }
    }

    /// <summary>
    /// Player two reads its own axis and button names, suffixed P2, with no on-screen controls.
    /// Axes are truncated as in P1Input, and gameMode 4 disables it too.
    /// </summary>
    public void P2Input()
    {
        if (playMode == 2 && gameMode != 4)
        {
            inputHorizontal = (int)Input.GetAxis("HorizontalP2");
            inputVertical = (int)Input.GetAxis("VerticalP2");

            if (Input.GetButton("OP2"))
            {
                inputO = true;
            }
            else
            {
                inputO = false;
            }

            if (Input.GetButton("JP2"))
            {
                inputJ = true;
            }
            else
            {
                inputJ = false;
            }

            if (Input.GetButton("KP2"))
            {
                inputK = true;
            }
            else
            {
                inputK = false;
            }

            if (Input.GetButton("LP2"))
            {
                inputL = true;
            }
            else
            {
                inputL = false;
            }

            if (Input.GetButton("UP2"))
            {
                inputU = true;
            }
            else
            {
                inputU = false;
            }

            if (Input.GetButton("IP2"))
            {
                inputI = true;
            }
            else
            {
                inputI = false;
            }

            if (Input.GetButton("HP2"))
            {
                inputH = true;
            }
            else
            {
                inputH = false;
            }

            if (Input.GetButton("PP2"))
            {
                inputP = true;
            }
            else
            {
                inputP = false;
            }

            if (Input.GetButton("QP2"))
            {
                inputQ = true;
            }
            else
            {
                inputQ = false;
            }

            if (Input.GetButton("EP2"))
            {
                inputE = true;
            }
            else
            {
                inputE = false;
            }
        }
    }

    //AIPart
    [Space]
    [Header("AI Jump Part")]
    public float AI_jumpRatio = 0.4f;

    /// <summary>
    /// Inspector defaults only. P3Input replaces these and the chase settings with the body's
    /// values every frame it runs.
    /// </summary>
    public float AI_jumpCD = 1.0f;

    [Header("AI ZhuiJi Part")]
    public float AI_zhuiJiRatio = 0.8f;

    /// <summary>
    /// Starts true, so the AI chases until the first chase roll. Tower and map targets force it
    /// back to true every frame.
    /// </summary>
    private bool AI_isZhuiJi = true;

    public float AI_zhuiJiCD = 1.0f;

    /// <summary>
    /// AI input, run whenever playMode is 3, whatever gameMode is. It rolls jump and chase
    /// decisions at fixed intervals and steers toward the highest-priority target outside a dead
    /// zone. It holds K while jumping, and reverses direction to move away from a character target
    /// when it can dash but rolled not to chase. It needs MainCharaCtrl and three-entry target
    /// arrays.
    /// </summary>
    public void P3Input()
    {
        if (playMode == 3)
        {
            AI_jumpRatio = MainCharaCtrl.AI_jumpRatio;
            AI_jumpCD = MainCharaCtrl.AI_jumpCD;
            // The timer accumulates frame time and rolls once it passes the interval. With
            // AI_jumpCD 1.0 and ratio 0.4, about once a second there is a 40 percent chance the AI
            // starts jumping, and the result holds until the next roll unless the height checks
            // change it.
            AI_jumpCD_tmp += Time.deltaTime;
            if (AI_jumpCD_tmp > AI_jumpCD)
            {
                AI_jumpCD_tmp = 0;
                if (Random.Range(0f, 1f) <= AI_jumpRatio)
                {
                    AI_isJump = true;
                }
                else
                {
                    AI_isJump = false;
                }
            }

            AI_zhuiJiRatio = MainCharaCtrl.AI_zhuiJiRatio;
            AI_zhuiJiCD = MainCharaCtrl.AI_zhuiJiCD;
            AI_zhuiJiCD_tmp += Time.deltaTime;
            if (AI_zhuiJiCD_tmp > AI_zhuiJiCD)
            {
                AI_zhuiJiCD_tmp = 0;
                float randomNum = Random.Range(0f, 1f);
                // The roll uses a copy of the ratio, so the hurt bonus never changes
                // AI_zhuiJiRatio itself.
                float infectRatio = AI_zhuiJiRatio;

                // A hurt target raises the chase chance by 0.5. For example, base 0.8 becomes 1.3,
                // which every roll from 0 to 1 meets, so the AI always chases; base 0.3 becomes
                // 0.8.
                if(targetCharaCtrl_isBeenHurt == true)
                {
                    infectRatio = infectRatio + 0.5f;
                }
                if (randomNum <= infectRatio)
                {
                    AI_isZhuiJi = true;
                }
                else
                {
                    AI_isZhuiJi = false;
                }
            }
           

            // Target priority is character first, then tower, then map position. With none set,
            // the offsets are zero and the AI stands still and does not jump from height.
            if (isTargetCharaPos == true)
            {
                relativeTargetPosX = TargetCharaPos[0] - MainCharaCtrl.posX;
                relativeTargetPosY = TargetCharaPos[1] - MainCharaCtrl.posY;
                relativeTargetPosZ = TargetCharaPos[2] - MainCharaCtrl.posZ;
            }
            else if (isTargetTowerPos == true)
            {
                relativeTargetPosX = TargetTowerPos[0] - MainCharaCtrl.posX;
                relativeTargetPosY = TargetTowerPos[1] - MainCharaCtrl.posY;
                relativeTargetPosZ = TargetTowerPos[2] - MainCharaCtrl.posZ;
                // Structures and map points are always pursued, so the retreat rule below never
                // applies to them; it also requires a character target.
                AI_isZhuiJi = true;
            }
            else if (isTargetMapPos == true)
            {
                relativeTargetPosX = TargetMapPos[0] - MainCharaCtrl.posX;
                relativeTargetPosY = TargetMapPos[1] - MainCharaCtrl.posY;
                relativeTargetPosZ = TargetMapPos[2] - MainCharaCtrl.posZ;
                AI_isZhuiJi = true;
            }
            else
            {
                relativeTargetPosX = 0.0f;
                relativeTargetPosY = 0.0f;
                relativeTargetPosZ = 0.0f;
            }


            // Dead zone of 2.5 on x and 1.5 on y. For example, target x 10 with the body at x 6
            // gives 4, so move right; with the body at 8 it gives 2, so hold still.
            if (relativeTargetPosX >= 2.5f)
            {
                inputHorizontal = 1;
            }
            else if (relativeTargetPosX <= -2.5f)
            {
                inputHorizontal = -1;
            }
            else
            {
                inputHorizontal = 0;
            }

            if (relativeTargetPosY >= 1.5f)
            {
                inputVertical = 1;
            }
            else if (relativeTargetPosY <= -1.5f)
            {
                inputVertical = -1;
            }
            else
            {
                inputVertical = 0;
            }

            // K mirrors the jump decision before the height checks below. Any change they make
            // reaches inputK on the next frame.
            inputK = AI_isJump;

            // A target more than 35 above forces a jump, and once the gap falls below 5 the jump
            // is dropped. Between 5 and 35 the rolled decision stands.
            if (relativeTargetPosZ > 35f)
            {
                AI_isJump = true;
            }

            if (relativeTargetPosZ < 5f && AI_isJump == true)
            {
                AI_isJump = false;
            }


            // Retreat when the body can dash, is aimed at a character, and rolled not to chase:
            // both directions are reversed so it moves away. For example, a target 4 to the right
            // gives inputHorizontal -1.
            if (MainCharaCtrl.isDashable == true && isTargetCharaPos == true && AI_isZhuiJi == false)
            {
                inputHorizontal = -inputHorizontal;
                inputVertical = -inputVertical;
            }
        }
    }
}
