/*
 * Drives one controllable fighter. A Rigidbody2D moves it across the ground plane in x and y, and
 * the local y of the CharaPart child stands for its height (z), which VelocityMove integrates by
 * hand. Each Update runs a fixed pipeline: UI bars, stamina and mp regeneration, free movement,
 * velocity integration with friction and gravity, skill availability, per-skill charges and
 * cooldowns, invulnerability fade, run/flip/jump/fall transitions, hurt recovery, then death and
 * respawn. State is read from the Animator's current state name through CheckAnimationIsPlaying
 * and changed with GotoAndPlay, which also wipes tmpShield. Input and global flags come from
 * ParentCharaCtrlCenter, and incoming hits arrive through BeenHurt.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;

//发射器角色控制代码
public class CharaCtrl : MonoBehaviour
{
    //基础(CharaPart)
    //角色名
    [Header("BasicPart")]
    public string CharaName;
    //在场上的 等级
    public int CharaDengJi;//改变等级 实际上 不会改变角色的属性 但会使用一些逻辑的时候 用上
    /// <summary>
    /// Source of all input flags (inputJ, inputO, inputHorizontal and the rest), the MpSet and
    /// UnlimitedFire switches, limitPosZ, map bounds through TheGameCtrl, and the death and kill
    /// counters. Most methods dereference it without a null check; GetLimitPos is the exception.
    /// </summary>
    public CharaCtrlCenter ParentCharaCtrlCenter;//需要父类来控制 状态 攻击判定 位移的调配
    public Animator myAnim;
    public Rigidbody2D myRigidbody;

    public AudioManager AdManager;

    /// <summary>
    /// Read by Die to credit the kill and copied into BeenDefeatedChara at death. Nothing in this
    /// class assigns it, so it holds whatever other code last set.
    /// </summary>
    public CharaCtrl BeenAttackedChara;//被攻击的角色
    /// <summary>
    /// Set only in Die and then handed to DefeatInfoStart. If the killer's own BeenDefeatedChara
    /// points back at this character, that back-link is cleared, so two characters never keep each
    /// other as killers.
    /// </summary>
    public CharaCtrl BeenDefeatedChara;//被打败的角色(用于拍摄其射击)

    /// <summary>
    /// Its localPosition.y is the character's height above the ground plane. It is rotated 0 or 180
    /// degrees around y to show facing, and most effect and attacker spawns read it.
    /// </summary>
    public GameObject CharaPart;
    /// <summary>
    /// Rotated together with CharaPart so the ground-level visuals face the same way as the body.
    /// </summary>
    public GameObject GroundPart;
    public Transform Campos;//镜头位置

    public Transform[] bdPos;

    /// <summary>
    /// Protect swaps each non-null renderer's material for a copy with alpha 0.5 while invulnerable
    /// and alpha 1 afterwards. Null slots are skipped.
    /// </summary>
    public SpriteRenderer[] CharaSpriteRenderer;///角色本身渲染组件(用于无敌等功能)

    //角色保护
    [Header("ProtectPart")]
    public bool isProtect;
    /// <summary>
    /// Counts down in Protect. Protection switches on above 0.04 and off below 0.02; the gap
    /// between the two thresholds stops the flag from toggling every frame near zero.
    /// SetProtectTime only ever lengthens it.
    /// </summary>
    public float protectTime;

    [Header("CameraPart")]
    public float CamDis;//相机优先级距离
    public float CamOffsetX;//镜头X轴偏移
    public float CamOffsetY;//镜头Y轴偏移


    //运动属性
    [Space]
    [Header("MovePart")]
    public float CharaSpeedX;//角色移动速度 JKL
    /// <summary>
    /// Air target speed. Input can only take over horizontal speed when |vx| is at most half of
    /// this, or when the input points the same way vx already does.
    /// </summary>
    public float CharaAirSpeedX;//角色移动速度 空中
    public float CharaSpeedY;//角色移动速度 JKL
    public float CharaAirSpeedY;//角色移动速度 空中
    /// <summary>
    /// Written straight into vz by Jump. VelocityMove then subtracts gravity every frame until the
    /// character lands.
    /// </summary>
    public float jumpSpeed;//角色跳跃力
    /// <summary>
    /// Respawn centre used by MoveToBornPos. Each axis gets a random offset of up to 4 units.
    /// </summary>
    public float BornPosX;//角色出身位置X
    public float BornPosY;//角色出身位置Y
    /// <summary>
    /// posX, posY and posZ are snapshots taken at the end of VelocityMove. Later steps in the same
    /// Update and outside callers such as TPMoveToTarget read these rather than the transforms.
    /// </summary>
    public float posX;//位置 x
    public float posY;//位置 y
    public float posZ;//位置 z
    /// <summary>
    /// Lowest height CharaPart may sit at. Landing snaps to it, and SetCharaPos never places the
    /// character below it.
    /// </summary>
    public float posZ_min;//位置 z下界

    /// <summary>
    /// Height ceiling, copied from ParentCharaCtrlCenter every frame by GetLimitPos. VelocityMove
    /// stops upward motion here and teleports clamp to it.
    /// </summary>
    public float limitPosZ;//限制地图范围的Z轴

    /// <summary>
    /// vx and vy are pushed into the Rigidbody2D whenever they change. vz never touches physics and
    /// only moves CharaPart's local y.
    /// </summary>
    public float vx;//速度 x
    public float vy;//速度 y
    public float vz;//速度 z 跳跃
    /// <summary>
    /// Holds vz at the moment VelocityMove snapped the character onto the floor. HurtFlyToLieDown
    /// uses it to size the bounce, because vz itself is already zeroed by then.
    /// </summary>
    private float vz_luodi;//速度 z 落地速度
    /// <summary>
    /// Friction (addX, addY) and gravity (addZ) accelerations. VelocityMove recomputes them every
    /// frame from the current speed and ground state.
    /// </summary>
    public float addX;//加速度 x
    public float addY;//加速度 y
    public float addZ;//加速度 z
    public float gravity;//重力
    public bool isGround;//是否在地上
    /// <summary>
    /// Raw horizontal input (-1, 0 or 1). It is copied from the parent only while flipAble is 1, so
    /// it freezes during locked states.
    /// </summary>
    public int direction;//方向 x 1->右 0 -1->左
    /// <summary>
    /// Raw vertical input. Flip copies it every frame whether or not turning is allowed.
    /// </summary>
    public int directionY;//方向 y 1->上 0 -1->下
    /// <summary>
    /// Facing, +1 or -1. It only changes on non-zero horizontal input, so releasing the stick keeps
    /// the last facing. Facing-relative moves such as MoveX multiply by it.
    /// </summary>
    public int direction1;//方向 x 左右(角色正面)
    /// <summary>
    /// 1 allows Flip to read new horizontal input; any other value locks direction and facing.
    /// </summary>
    public int flipAble;//角色朝向是否可翻转
    public int isBeenHurtCanFlip;//受伤状态是否可以翻转
    /// <summary>
    /// Set at the end of Jump, after the input test, so the test always sees the state from the
    /// previous frame.
    /// </summary>
    private int jumpAble;//角色是否可跳跃


    //角色状态
    public bool isHurtFastFall;
    /// <summary>
    /// Set by non-zero hurt types with |hitX| of at least 80. Together with isBodyHitWall it
    /// triggers the single wall rebound in HitWall.
    /// </summary>
    public bool isHurtFastFly;
    public bool isBodyHitWall;//身体是否碰撞墙

    //瞬移参数
    public Transform[] TPTransform;
    private float TPPosX;
    private float TPPosY;
    private float TPPosZ;



    //特效部分
    [Space]
    [Header("EffectPart")]
    public CinemachineImpulseSource[] impulse;
    /// <summary>
    /// Effect pools spawn with AddEffect(x, y, height, facing). Each call site reads x/y from
    /// EffectPos[0] and adds EffectPos[1]'s local y to CharaPart's height.
    /// </summary>
    public EffectObjectPool runEffect;
    public EffectObjectPool jumpEffect;
    public EffectObjectPool jumpStopEffect;

    public EffectObjectPool HitFloor1Effect;
    public EffectObjectPool HitFloor2Effect;
    public EffectObjectPool HitFloorHeavyEffect;

    public EffectObjectPool HitWallEffect;

    public EffectObjectPool DefendEffect;


    [Space]
    [Header("CharaStatisPart")]
    public float maxHp;//角色最大血量
    /// <summary>
    /// Clamped to 0..maxHp by AddHp. BeenHurt subtracts from it directly, and once it reaches 0 Die
    /// takes over.
    /// </summary>
    public float hp;//角色当前血量
    public bool isDead;//是否死亡
    public float maxMp;//角色最大当前能量
    /// <summary>
    /// Gates the L, U, I, H and P skills and their air variants, but those checks never spend it.
    /// Changes go through AddMp, which freezes mp unless MpSet is on and UnlimitedFire is off.
    /// </summary>
    public float mp;//角色当前能量
    /// <summary>
    /// Mp gained per second through AddMp, so it is subject to the same freeze.
    /// </summary>
    public float mpRecoverRate;//普通回复能量的速度
    public float maxFireMp;//角色最大当前爆点能量
    /// <summary>
    /// Extra resource checked only by the H and P families. It is changed through AddFireMp and
    /// ImmediateSetFireMp.
    /// </summary>
    public float fireMp;//角色当前爆点能量
    public float maxStamina;//角色当前能量
    /// <summary>
    /// Lowered by breakDefence on each hit and refilled at 60 per second. BeenHurt compares it with
    /// the StaminaCheck threshold to decide whether a hit staggers or is shrugged off.
    /// </summary>
    public float stamina;//角色最大当前爆点能量
    /// <summary>
    /// Copied onto attacker pools before each spawn and used to colour the hp bar, team sign and
    /// ground sprite. Only values 1 to 4 have colours.
    /// </summary>
    public int team;//角色团队
    /// <summary>
    /// When 1 the hp bar is drawn white; any other value uses the team colour.
    /// </summary>
    public int playMode;//游玩模式 0代表AI 1代表玩家
    public float weight;//角色重量

    //战斗状态
    [Space]
    [Header("FightPart")]
    public bool isAttackableGround;
    public bool isAttackableAir;
    public bool isDashable;//是否可目线
    /// <summary>
    /// Shield that absorbs damage before superShield. GotoAndPlay zeroes it on every state change,
    /// so it only lasts within one animation.
    /// </summary>
    public float tmpShield;
    /// <summary>
    /// Second shield layer. It survives state changes and only drops through BeenHurt or
    /// ImmediateSetSuperShield.
    /// </summary>
    public float superShield;//角色是否处于无敌状态
    /// <summary>
    /// Total of both shields. BeenHurt computes it before damage, then again after absorption to
    /// decide on armour.
    /// </summary>
    private float shieldSum;







    //角色被击参数
    public bool isBeenHurt;
    /// <summary>
    /// When this is true and hitBackToPlay is set, BeenHurt only plays that animation. Damage,
    /// shields, stamina and knockback are all skipped.
    /// </summary>
    public bool isHitBack;
    private string hitBackToPlay;
    /// <summary>
    /// With touchFloorToPlay and TouchFloorPos, TouchFloorDetect replays that animation every frame
    /// while the marker's height is at or below ground.
    /// </summary>
    public bool isTouchFloor;
    private string touchFloorToPlay;
    public Transform TouchFloorPos;

    /// <summary>
    /// Hurt stun timer. A value of 0.02 or less counts as expired. It ends the hurt animation in
    /// HurtToIdle and also blocks the jump/jumpFall swaps in Fall while it runs.
    /// </summary>
    private float hurtToIdleTime;

    /// <summary>
    /// Set from 0.1 to 0.3 seconds by each hit. Moveable is skipped until it counts down to zero.
    /// </summary>
    private float cantMoveTime;



    //受击特效
    public AudioClip hurtSound1;
    public AudioClip hurtSound2;
    public AudioClip deathSound;
    /// <summary>
    /// Indices 0, 1 and 2 serve hitType 1, 2 and 3 in BeenHurt.
    /// </summary>
    public SpecialHitEffect[] specialHitEffects;

    //战斗属性 一些必杀
    [Space]
    [Header("SkillPart")]
    public bool deathDetection;//是否开启死亡机制 检识与否 (循环测试)
    /// <summary>
    /// deathCD is the full respawn delay and tmpDeathCD the time left. Reborn counts tmpDeathCD
    /// down while the die animation plays.
    /// </summary>
    public float deathCD;
    public float tmpDeathCD;
    private int tmpDeathCDInt;

    [Header("Dash")]
    public int maxDashNum;
    /// <summary>
    /// Lockout after being hit, taken from BeenHurt's cantDashTime (the longer value wins). Dash
    /// refuses to start until it is 0.01 or less.
    /// </summary>
    private float tmpCantDashTime;
    [HideInInspector]
    public int dashNum;
    public float dashCD;
    [HideInInspector]
    public float tmpDashCD;
    [HideInInspector]
    public float dashCD_ratio;
    private int tmpMinDashNum;

    [Header("J")]
    public int maxJNum;
    [HideInInspector]
    public int jNum;
    public float jCD;
    [HideInInspector]
    public float tmpJCD;
    [HideInInspector]
    public float jCD_ratio;
    private int tmpMinJNum;

    [Header("L")]
    public int maxLNum;
    [HideInInspector]
    public int lNum;
    public float lCD;
    [HideInInspector]
    public float tmpLCD;
    /// <summary>
    /// Minimum mp for L. It is compared but never subtracted here.
    /// </summary>
    public float lMp;
    [HideInInspector]
    public float lCD_ratio;
    private int tmpMinLNum;

    [Header("U")]
    public int maxUNum;
    [HideInInspector]
    public int uNum;
    public float uCD;
    [HideInInspector]
    public float tmpUCD;
    public float uMp;
    [HideInInspector]
    public float uCD_ratio;
    private int tmpMinUNum;

    [Header("I")]
    public int maxINum;
    [HideInInspector]
    public int iNum;
    public float iCD;
    [HideInInspector]
    public float tmpICD;
    public float iMp;
    [HideInInspector]
    public float iCD_ratio;
    private int tmpMinINum;

    [Header("H")]
    public int maxHNum;
    [HideInInspector]
    public int hNum;
    public float hCD;
    [HideInInspector]
    public float tmpHCD;
    public float hMp;
    public float hFireMp;
    [HideInInspector]
    public float hCD_ratio;
    private int tmpMinHNum;

    [Header("P")]
    public int maxPNum;
    [HideInInspector]
    public int pNum;
    public float pCD;
    [HideInInspector]
    public float tmpPCD;
    public float pMp;
    public float pFireMp;
    [HideInInspector]
    public float pCD_ratio;
    private int tmpMinPNum;

    [Header("JAir")]
    public int maxJAirNum;
    [HideInInspector]
    public int jAirNum;
    public float jAirCD;
    [HideInInspector]
    public float tmpJAirCD;
    [HideInInspector]
    public float jAirCD_ratio;
    private int tmpMinJAirNum;

    [Header("LAir")]
    public int maxLAirNum;
    [HideInInspector]
    public int lAirNum;
    public float lAirCD;
    [HideInInspector]
    public float tmpLAirCD;
    public float lAirMp;
    [HideInInspector]
    public float lAirCD_ratio;
    private int tmpMinLAirNum;

    [Header("UAir")]
    public int maxUAirNum;
    [HideInInspector]
    public int uAirNum;
    public float uAirCD;
    [HideInInspector]
    public float tmpUAirCD;
    public float uAirMp;
    [HideInInspector]
    public float uAirCD_ratio;
    private int tmpMinUAirNum;

    [Header("IAir")]
    public int maxIAirNum;
    [HideInInspector]
    public int iAirNum;
    public float iAirCD;
    [HideInInspector]
    public float tmpIAirCD;
    public float iAirMp;
    [HideInInspector]
    public float iAirCD_ratio;
    private int tmpMinIAirNum;

    [Header("HAir")]
    public int maxHAirNum;
    [HideInInspector]
    public int hAirNum;
    public float hAirCD;
    [HideInInspector]
    public float tmpHAirCD;
    public float hAirMp;
    public float hAirFireMp;
    [HideInInspector]
    public float hAirCD_ratio;
    private int tmpMinHAirNum;



    //贴图
    [Space]
    [Header("ImagePart")]
    public GameObject DuiZhaoPart;
    public Image HeadIconImage;
    /// <summary>
    /// Skill icons tinted 0.4 grey when the skill has no charge or lacks mp or fireMp, and white
    /// otherwise. Null images are skipped.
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
    public Image imageLAir;
    public Image imageUAir;
    public Image imageIAir;
    public Image imageHAir;

    //攻击判定部分
    [Space]
    [Header("AttackerAndFirePart")]
    public AttackerObjectPool[] attackerObjectPools;
    public EffectObjectPool[] effectObjectPools;

    //UI
    [Space]
    [Header("charaUIPart")]
    public Transform HpBar;
    public Transform StaminaBar;
    public Transform RebornBar;
    public SpriteRenderer HpBarSprite;
    private float hpBarTmp;
    private float staminaBarTmp;
    private float rebornBarTmp;
    public SpriteRenderer TeamSignSprite;
    public SpriteRenderer charaGroundSpriteRenderer;

    //AI部分
    [Space]
    [Header("AI Jump Part")]
    public float AI_jumpRatio = 0.4f;
    public float AI_jumpCD = 1f;
    [Header("AI ZhuiJi Part")]
    public float AI_zhuiJiRatio = 0.8f;
    public float AI_zhuiJiCD = 1f;


    //Start 调用前置程序 有 BasicStartAndUpdate()
    //Update 调用前置程序 有 BasicStartAndUpdate()

    private void BasicStartAndUpdate()
    {
        if(DuiZhaoPart != null)
        {
            DuiZhaoPart.SetActive(false);
        }
        

    }
    public void Start()
    {
        //通用方法------------
        BasicStartAndUpdate();
        // Refills every charge and cooldown timer except P's, and clears isDead. P's timer is set
        // separately on the next line.
        BasicInfoRestart();//角色最基础参数也须重置

        //角色的各个CD重置 否则会向着负数发展 导致程序异常
        tmpPCD = pCD;

        //新建项目用 重置血量 魔量
        if(ParentCharaCtrlCenter.isFirstStart == true)
        {
            // Full hp, mp and stamina only on the parent's first start, so later starts keep the
            // values already held.
            RecoverAllHpAndMp();
        }

        //------------
        //
        if (ParentCharaCtrlCenter.MainChara[ParentCharaCtrlCenter.MainCharaState] != gameObject)
        {
            // Only the character the parent lists as MainChara[MainCharaState] stays active; the
            // others switch themselves off at start.
            gameObject.SetActive(false);
        }
    }

    //移动方法
    //运动方法 移动
    public void MoveX(float x)//角色位置x加上x*方向  (令角色水平速度)
    {
        // Horizontal speed relative to facing. With direction1 = -1 and x = 10, vx becomes -10. vy
        // is kept as it is.
        vx = direction1 * x;
        myRigidbody.velocity = new Vector2(vx, vy);
    }
    public void MoveY(float y)//角色位置y加上y  (令角色垂直速度)
    {
        vy = y;
        myRigidbody.velocity = new Vector2(vx, vy);
    }
    /// <summary>
    /// Only sets vz. Height is integrated in VelocityMove, so the rigidbody is not touched.
    /// </summary>
    public void MoveZ(float z)//角色位置z加上z  (令角色跳运动速度)
    {
        vz = z;
    }
    /// <summary>
    /// x is facing-relative; y and z are taken as given.
    /// </summary>
    public void MoveXYZ(float x, float y, float z)//  令角色运动速度
    {
        vx = direction1 * x;
        vy = y;
        vz = z;
        myRigidbody.velocity = new Vector2(vx, vy);
    }
    /// <summary>
    /// Like MoveXYZ but ignores facing. HitWall uses it to reverse vx without direction1 flipping
    /// it back.
    /// </summary>
    public void AbsolutelyMoveXYZ(float x, float y, float z)//绝对值运动 为了防止出现方向导致 速度变负的情况
    {
        vx = x;
        vy = y;
        vz = z;
        myRigidbody.velocity = new Vector2(vx, vy);
    }
    /// <summary>
    /// Adds to the current velocity. x is facing-relative, so a positive x always pushes the
    /// character forward.
    /// </summary>
    public void AddSpeed(float x, float y, float z)//角色运动速度加上
    {
        vx += direction1 * x;
        vy += y;
        vz += z;
        myRigidbody.velocity = new Vector2(vx, vy);
    }
    /// <summary>
    /// Also zeroes addX and addY so the next VelocityMove recomputes friction from rest. vz and
    /// height are left alone.
    /// </summary>
    public void ImmediateStopMoveXY()//角色马上停止移动 用于触地
    {
        vx = 0;
        vy = 0;

        addX = 0;
        addY = 0;
        myRigidbody.velocity = new Vector2(0, 0);
    }
    /// <summary>
    /// Uses the raw input direction instead of facing, so zero input gives vx = 0.
    /// </summary>
    public void CanFreeMoveX(float v)//由按钮来操作角色的x运动 (无视direction1)
    {
        vx = direction * v;
        myRigidbody.velocity = new Vector2(vx, vy);
    }
    public void CanFreeAddSpeedX(float v)
    {
        vx += direction * v;
        myRigidbody.velocity = new Vector2(vx, vy);
    }
    public void CanFreeMoveY(float v)//由按钮来操作角色的y运动 (无视directionY)
    {
        vy = directionY * v;
        myRigidbody.velocity = new Vector2(vx, vy);
    }
    public void CanFreeAddSpeedY(float v)
    {
        vy += directionY * v;
        myRigidbody.velocity = new Vector2(vx, vy);
    }
    /// <summary>
    /// With a = 10: no vertical input gives vx = 10 * facing and vy = 0. Vertical only gives vy = 5
    /// * directionY. Diagonal gives vx = 9.5 * direction and vy = 3 * directionY.
    /// </summary>
    public void MoveXYByDirections0(float a)//通过direction1来 修改vx vy
    {
        if (directionY == 0)
        {
            vx = direction1 * a;
            vy = 0;
        }
        else
        {
            if (direction == 0)
            {
                vx = 0;
                vy = directionY * 0.5f * a;
            }
            else
            {
                vx = direction * 0.95f * a;
                vy = directionY * 0.3f * a;
            }
        }
        myRigidbody.velocity = new Vector2(vx, vy);
    }

    /// <summary>
    /// Same split as MoveXYByDirections0, but x always follows facing, so vertical input alone
    /// still moves forward at 0.95a.
    /// </summary>
    public void MoveXYByDirections1(float a)
    {
        if (directionY == 0)
        {
            vx = direction1 * a;
            vy = 0;
        }
        else
        {
            vx = direction1 * 0.95f * a;
            vy = directionY * 0.3f * a;
        }
        myRigidbody.velocity = new Vector2(vx, vy);
    }

    //移动方法 瞬移
    public void SetCharaPos(float posX,float posY,float posZ)
    {
        // Moves the root in world x/y; the z argument becomes CharaPart's local y. CharaPart keeps
        // its own local x and z.
        transform.position = new Vector2(posX, posY);
        CharaPart.transform.localPosition = new Vector3(CharaPart.transform.localPosition.x, Mathf.Max(posZ, posZ_min), CharaPart.transform.localPosition.z);
    }
    /// <summary>
    /// Teleports to TPTransform[0]. x/y are clamped to the map's MinPos..MaxPos when a map exists,
    /// and height to 0..limitPosZ. SetCharaPos then raises height to at least posZ_min.
    /// </summary>
    public void TPMovePos()
    {
        TPPosX = TPTransform[0].position.x;
        TPPosY = TPTransform[0].position.y;
        // Target height is the current height plus the marker's local offset.
        TPPosZ = CharaPart.transform.localPosition.y + TPTransform[1].localPosition.y;
        
        // Without a game or map controller, x/y are used unclamped.
        if(ParentCharaCtrlCenter.TheGameCtrl != null && ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl != null)
        {
            if (TPPosX > ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MaxPos.position.x)
            {
                TPPosX = ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MaxPos.position.x;
            }
            else if (TPPosX < ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MinPos.position.x)
            {
                TPPosX = ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MinPos.position.x;
            }

            if (TPPosY > ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MaxPos.position.y)
            {
                TPPosY = ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MaxPos.position.y;
            }
            else if (TPPosY < ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MinPos.position.y)
            {
                TPPosY = ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MinPos.position.y;
            }
        }
        
        if (TPPosZ >= limitPosZ)
        {
            TPPosZ = limitPosZ;
        }
        else if (TPPosZ < 0)
        {
            TPPosZ = 0;
        }
        SetCharaPos(TPPosX, TPPosY, TPPosZ);

    }
    /// <summary>
    /// Same as TPMovePos, but when the parent has a target the result is shifted by the gap between
    /// that target and this character. With posX 2, target x 10 and marker x 3, TPPosX becomes 11.
    /// </summary>
    public void TPMoveToTarget() 
    {
        TPPosX = TPTransform[0].position.x;
        TPPosY = TPTransform[0].position.y;
        TPPosZ = CharaPart.transform.localPosition.y + TPTransform[1].localPosition.y;

        if(ParentCharaCtrlCenter.isTargetCharaPos == true)
        {
            TPPosX = TPPosX + ParentCharaCtrlCenter.TargetCharaPos[0] - posX;
            TPPosY = TPPosY + ParentCharaCtrlCenter.TargetCharaPos[1] - posY;
            TPPosZ = TPPosZ + ParentCharaCtrlCenter.TargetCharaPos[2] - posZ;
        }

        if (ParentCharaCtrlCenter.TheGameCtrl != null && ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl != null)
        {
            if (TPPosX > ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MaxPos.position.x)
            {
                TPPosX = ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MaxPos.position.x;
            }
            else if (TPPosX < ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MinPos.position.x)
            {
                TPPosX = ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MinPos.position.x;
            }

            if (TPPosY > ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MaxPos.position.y)
            {
                TPPosY = ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MaxPos.position.y;
            }
            else if (TPPosY < ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MinPos.position.y)
            {
                TPPosY = ParentCharaCtrlCenter.TheGameCtrl.TheMapCtrl.MinPos.position.y;
            }
        }

        if (TPPosZ >= limitPosZ)
        {
            TPPosZ = limitPosZ;
        }
        else if (TPPosZ < 0)
        {
            TPPosZ = 0;
        }
        SetCharaPos(TPPosX, TPPosY, TPPosZ);
    }

    //动画的表现部分
    public void turnX()//角色翻转
    {
        // Reverses facing and applies the rotation at once. If flipAble is 1, the next Flip may
        // set facing again from input.
        direction1 = -direction1;
        if (direction1 == 1)
        {
            //角色表现时 跟随direction状态
            CharaPart.transform.rotation = Quaternion.Euler(0, 0, 0);
            GroundPart.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (direction1 == -1)
        {
            //角色表现时 跟随direction状态
            CharaPart.transform.rotation = Quaternion.Euler(0, 180, 0);
            GroundPart.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }
    public void GotoAndPlay(string c)//角色播放动画
    {
        // Every state change goes through here, and tmpShield is reset on each one. A shield
        // granted before the switch is lost; one granted after it lasts until the next switch.
        myAnim.Play(c);

        tmpShield = 0;//角色切换状态时 将防御初始化
    }

    public void GotoIdle()//角色动作回到idle
    {
        // Re-enables turning before choosing the state.
        flipAble = 1;
        // A character lying down gets up instead of going to idle, and stays down if airborne
        // because GetUp only acts on the ground.
        if (CheckAnimationIsPlaying("lieDown") == 1)
        {
            GetUp();
            return;
        }
        else if (CheckAnimationIsPlaying("getUp") == 1)
        {
            // Leaving getUp grants 0.5 s of protection and leaving HurtDash 2 s. SetProtectTime
            // keeps any longer time already running.
            SetProtectTime(0.5f);
        }
        else if (CheckAnimationIsPlaying("HurtDash") == 1)
        {
            SetProtectTime(2);
        }
    
        


        if (isGround)
        {
            GotoAndPlay("idle");
        }
        else
        {
            GotoAndPlay("jumpFall");
        }
        return;
    }
    /// <summary>
    /// Plays getUp only when grounded; otherwise the call does nothing.
    /// </summary>
    public void GetUp()
    {
        //
        if (isGround)
        {
            GotoAndPlay("getUp");
            return;
        }
        else
        {
            return;
        }
    }
    public void SetHitBackToPlay(string c)//角色被打后可能会向后退 并且修改一个位移状态 可以特化位移
    {
        hitBackToPlay = c;
    }
    public void SetTouchFloorToPlay(string c)//角色触地时所触发的动画
    {
        touchFloorToPlay = c;
    }

    //特效部分
    public void DoImpulse(int i)
    {
        if(impulse[i]!= null)
        {
            impulse[i].GenerateImpulse();
        }
    }
    public void DoRunEffect()
    {
        if ( runEffect != null)
        {
            runEffect.AddEffect(runEffect.EffectPos[0].position.x, runEffect.EffectPos[0].position.y, CharaPart.transform.localPosition.y + runEffect.EffectPos[1].localPosition.y, direction1);
        }
    }

    //角色的各种属性的修改方法
    public void SetFlipAble(int a)//切换角色能否转身
    {
        // Any value other than 1 locks turning.
        if (a == 1)
        {
            flipAble = 1;
        }
        else
        {
            flipAble = 0;
        }
    }
    public void GenerateTmpShield(float f)//贴盾
    {
        // Shields stack. Calling with 10 twice gives 20 until the next GotoAndPlay clears it.
        tmpShield += f;
    }
    public void GenerateSuperShield(float f)//增加无敌
    {
        superShield += f;
    }
    public void RecoverAllStamina()//
    {
        stamina = maxStamina;
    }
    //
    public void AddAttacker(int i)//生成攻击判定
    {
        if(attackerObjectPools[i] != null)
        {
            // Owner and team are assigned before the spawn so the attacker can skip its own side.
            attackerObjectPools[i].ParentCharaCtrl = this;
            attackerObjectPools[i].team = team;
            // The height passed is CharaPart's local y plus the marker's world height above
            // CharaPart. For CharaPart local y 3, world y 7 and marker world y 8.5, it passes 4.5.
            attackerObjectPools[i].AddAttacker(attackerObjectPools[i].AttackerPos[0].position.x, attackerObjectPools[i].AttackerPos[0].position.y, CharaPart.transform.localPosition.y + attackerObjectPools[i].AttackerPos[1].position.y-CharaPart.transform.position.y, direction1, directionY);
        }
        

    }
    public void AddEffect(int i)//生成特效
    {
        if (effectObjectPools[i] != null)
        {
            // Uses the same world-offset height as AddAttacker, unlike the pools in Jump and Fall,
            // which add the marker's local y.
            effectObjectPools[i].AddEffect(effectObjectPools[i].EffectPos[0].position.x, effectObjectPools[i].EffectPos[0].position.y, CharaPart.transform.localPosition.y + effectObjectPools[i].EffectPos[1].position.y - CharaPart.transform.position.y, direction1);
        }
    }
    public void AddEffectRandomRotate(int i)//生成随机旋转的特效
    {
        if (effectObjectPools[i] != null)
        {
            effectObjectPools[i].AddEffectRandomRotate(effectObjectPools[i].EffectPos[0].position.x, effectObjectPools[i].EffectPos[0].position.y, CharaPart.transform.localPosition.y + effectObjectPools[i].EffectPos[1].position.y - CharaPart.transform.position.y, direction1);
        }
    }

    //生命盒魔量的变化
    public void AddHp(float a)
    {
        // Clamped to 0..maxHp. With hp 90, maxHp 100 and a = 25 the result is 100; with a = -120
        // it is 0.
        if(hp+a >= maxHp)
        {
            hp = maxHp;
        }
        else if(hp+a <= 0)
        {
            hp = 0;
        }
        else
        {
            hp += a;
        }
    }

    public void AddMp(float a)
    {
        // When MpSet is off or UnlimitedFire is on, mp is frozen, so both regeneration and any
        // costs passed in are ignored.
        if(ParentCharaCtrlCenter.MpSet == true && ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            if (mp + a >= maxMp)
            {
                mp = maxMp;
            }
            else if (mp + a <= 0)
            {
                mp = 0;
            }
            else
            {
                mp += a;
            }
        }
        

    }
    public void ImmediateSetHpAndMp(float h,float m)
    {
        // Caps at the maxima but does not clamp below zero.
        hp = Mathf.Min(h, maxHp);
        mp = Mathf.Min(m, maxMp);
    }
    public void ImmediateSetFireMp(float f)
    {
        fireMp = Mathf.Min(f, maxFireMp);
    }
    public void ImmediateSetSuperShield(float s)
    {
        superShield = s;
    }
    public void AddFireMp(float a)
    {
        // Clamped to 0..maxFireMp, in the same way as AddHp.
        if (fireMp + a >= maxFireMp)
        {
            fireMp = maxFireMp;
        }
        else if (fireMp + a <= 0)
        {
            fireMp = 0;
        }
        else
        {
            fireMp += a;
        }
    }


    //角色切换状态
    public void ChangeCharaState(int i)
    {
        ParentCharaCtrlCenter.ChangeCharaState(i);
    }

    //拓展
    public void SetDash(string c)
    {
        if (dashNum > 0 && ParentCharaCtrlCenter.inputO)
        {
            GotoAndPlay(c);//切换角色到该动作
        }

    }
    /// <summary>
    /// Same as SetDash without the charge check.
    /// </summary>
    public void SetNiuDaiDash(string c)
    {
        if (ParentCharaCtrlCenter.inputO)
        {
            GotoAndPlay(c);//切换角色到该动作
        }


    }
    public void DashNumSubtract(int i)
    {
        // Restarts the recharge timer, which the other Subtract methods don't do. It also ignores
        // UnlimitedFire.
        tmpDashCD = dashCD;
        dashNum -= i;
        // A non-negative count clears the debt marker. Otherwise the deepest negative count is
        // kept, so two spends from 1 record -1.
        if(dashNum >= 0)
        {
            tmpMinDashNum = 0;
        }
        else
        {
            tmpMinDashNum = Mathf.Min(dashNum, tmpMinDashNum);
        }
    }
    /// <summary>
    /// Requires a charge and the J input in the current frame. No mp is involved.
    /// </summary>
    public void SetJ(string c)
    {
        if (jNum > 0 && ParentCharaCtrlCenter.inputJ)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same as SetJ without the charge check.
    /// </summary>
    public void SetNiuDaiJ(string c)
    {
        if (ParentCharaCtrlCenter.inputJ)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Under UnlimitedFire nothing is spent, but the debt marker is still updated from the current
    /// count.
    /// </summary>
    public void JNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            jNum -= i;
        }

        if (jNum >= 0)
        {
            tmpMinJNum = 0;
        }
        else
        {
            tmpMinJNum = Mathf.Min(jNum, tmpMinJNum);
        }
    }
    /// <summary>
    /// Also requires mp of at least lMp, which is not deducted here.
    /// </summary>
    public void SetL(string c)
    {
        if (lNum > 0 && ParentCharaCtrlCenter.inputL && mp>= lMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same as SetL without the charge check.
    /// </summary>
    public void SetNiuDaiL(string c)
    {
        if (ParentCharaCtrlCenter.inputL && mp >= lMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same spending rule as JNumSubtract, applied to the L pool.
    /// </summary>
    public void LNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            lNum -= i;
        }

        if (lNum >= 0)
        {
            tmpMinLNum = 0;
        }
        else
        {
            tmpMinLNum = Mathf.Min(lNum, tmpMinLNum);
        }
    }
    /// <summary>
    /// U also needs mp of at least uMp.
    /// </summary>
    public void SetU(string c)
    {
        if (uNum > 0 && ParentCharaCtrlCenter.inputU && mp >= uMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void SetNiuDaiU(string c)
    {
        if (ParentCharaCtrlCenter.inputU && mp >= uMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same spending rule as JNumSubtract, applied to the U pool.
    /// </summary>
    public void UNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            uNum -= i;
        }

        if (uNum >= 0)
        {
            tmpMinUNum = 0;
        }
        else
        {
            tmpMinUNum = Mathf.Min(uNum, tmpMinUNum);
        }
    }
    public void SetI(string c)
    {

        if (iNum > 0 && ParentCharaCtrlCenter.inputI && mp >= iMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void SetNiuDaiI(string c)
    {

        if (ParentCharaCtrlCenter.inputI && mp >= iMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void INumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            iNum -= i;
        }

        if (iNum >= 0)
        {
            tmpMinINum = 0;
        }
        else
        {
            tmpMinINum = Mathf.Min(iNum, tmpMinINum);
        }
    }
    /// <summary>
    /// H needs a charge, mp of at least hMp and fireMp of at least hFireMp.
    /// </summary>
    public void SetH(string c)
    {
        

        if (hNum > 0 && ParentCharaCtrlCenter.inputH && mp >= hMp && fireMp >= hFireMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void SetNiuDaiH(string c)
    {


        if (ParentCharaCtrlCenter.inputH && mp >= hMp && fireMp >= hFireMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same spending rule as JNumSubtract, applied to the H pool.
    /// </summary>
    public void HNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            hNum -= i;
        }

        if (hNum >= 0)
        {
            tmpMinHNum = 0;
        }
        else
        {
            tmpMinHNum = Mathf.Min(hNum, tmpMinHNum);
        }
    }
    /// <summary>
    /// P needs a charge plus both mp and fireMp thresholds.
    /// </summary>
    public void SetP(string c)
    {

        if (pNum > 0 && ParentCharaCtrlCenter.inputP && mp >= pMp && fireMp >= pFireMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void SetNiuDaiP(string c)
    {

        if (ParentCharaCtrlCenter.inputP && mp >= pMp && fireMp >= pFireMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same spending rule as JNumSubtract, applied to the P pool.
    /// </summary>
    public void PNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            pNum -= i;
        }

        if (pNum >= 0)
        {
            tmpMinPNum = 0;
        }
        else
        {
            tmpMinPNum = Mathf.Min(pNum, tmpMinPNum);
        }
    }
    /// <summary>
    /// The air version of J reads the same J input but its own jAir pool.
    /// </summary>
    public void SetJAir(string c)
    {
        if (jAirNum > 0 && ParentCharaCtrlCenter.inputJ)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void SetNiuDaiJAir(string c)
    {
        if (ParentCharaCtrlCenter.inputJ)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same spending rule as JNumSubtract, applied to the JAir pool.
    /// </summary>
    public void JAirNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            jAirNum -= i;
        }

        if (jAirNum >= 0)
        {
            tmpMinJAirNum = 0;
        }
        else
        {
            tmpMinJAirNum = Mathf.Min(jAirNum, tmpMinJAirNum);
        }
    }
    /// <summary>
    /// The air version of L, with its own lAirMp threshold.
    /// </summary>
    public void SetLAir(string c)
    {
        if (lAirNum > 0 && ParentCharaCtrlCenter.inputL && mp >= lAirMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void SetNiuDaiLAir(string c)
    {
        if (ParentCharaCtrlCenter.inputL && mp >= lAirMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same spending rule as JNumSubtract, applied to the LAir pool.
    /// </summary>
    public void LAirNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            lAirNum -= i;
        }

        if (lAirNum >= 0)
        {
            tmpMinLAirNum = 0;
        }
        else
        {
            tmpMinLAirNum = Mathf.Min(lAirNum, tmpMinLAirNum);
        }
    }
    /// <summary>
    /// The air version of U, with its own uAirMp threshold.
    /// </summary>
    public void SetUAir(string c)
    {
        if (uAirNum > 0 && ParentCharaCtrlCenter.inputU && mp >= uAirMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void SetNiuDaiUAir(string c)
    {
        if (ParentCharaCtrlCenter.inputU && mp >= uAirMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same spending rule as JNumSubtract, applied to the UAir pool.
    /// </summary>
    public void UAirNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            uAirNum -= i;
        }

        if (uAirNum >= 0)
        {
            tmpMinUAirNum = 0;
        }
        else
        {
            tmpMinUAirNum = Mathf.Min(uAirNum, tmpMinUAirNum);
        }
    }
    /// <summary>
    /// The air version of I, with its own iAirMp threshold.
    /// </summary>
    public void SetIAir(string c)
    {

        if (iAirNum > 0 && ParentCharaCtrlCenter.inputI && mp >= iAirMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void SetNiuDaiIAir(string c)
    {

        if (ParentCharaCtrlCenter.inputI && mp >= iAirMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same spending rule as JNumSubtract, applied to the IAir pool.
    /// </summary>
    public void IAirNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            iAirNum -= i;
        }

        if (iAirNum >= 0)
        {
            tmpMinIAirNum = 0;
        }
        else
        {
            tmpMinIAirNum = Mathf.Min(iAirNum, tmpMinIAirNum);
        }
    }
    /// <summary>
    /// The air version of H, needing both hAirMp and hAirFireMp.
    /// </summary>
    public void SetHAir(string c)
    {


        if (hAirNum > 0 && ParentCharaCtrlCenter.inputH && mp >= hAirMp && fireMp >= hAirFireMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    public void SetNiuDaiHAir(string c)
    {



        if (ParentCharaCtrlCenter.inputH && mp >= hAirMp && fireMp >= hAirFireMp)
        {
            GotoAndPlay(c);//切换角色到该动作
        }
    }
    /// <summary>
    /// Same spending rule as JNumSubtract, applied to the HAir pool.
    /// </summary>
    public void HAirNumSubtract(int i)
    {
        if (ParentCharaCtrlCenter.UnlimitedFire == false)
        {
            hAirNum -= i;
        }

        if (hAirNum >= 0)
        {
            tmpMinHAirNum = 0;
        }
        else
        {
            tmpMinHAirNum = Mathf.Min(hAirNum, tmpMinHAirNum);
        }
    }
    public void SetProtectTime(float t)//设置保护时间 取较长者
    {
        // Keeps the longer time, so a 0.5 s grant cannot shorten 2 s already running.
        protectTime = Mathf.Max(protectTime, t);
    }


    //基础更新方法BasicUpdate() 需要Update调用 而且有些方法相互依存 위치를 주의하자
    private void Update()
    {
        //通用方法------------
        BasicStartAndUpdate();//角色最基础的


        // UI is drawn from values left by the previous frame, before anything in this frame
        // changes them.
        UISet();//state中的ui设置

        StaminaRecover();//体力恢复
        CommonMpRecover();//角色的魔量普通的回复

        // Input movement must run before VelocityMove so friction and the rigidbody push use this
        // frame's input speed.
        CommonMoveable();

        GetLimitPos();

        // Integrates height and friction, sets isGround and refreshes posX/posY/posZ. Every state
        // check below depends on this result.
        VelocityMove();
        // Recomputes the dash and attack permissions that the skill methods just below read.
        BasicSkillCheck();

        // Skill methods run in this fixed order. Because the permission flags are not refreshed
        // between them, several can call GotoAndPlay in one frame when several inputs are held.
        Dash();
        J();
        L();
        U();
        I();
        H();
        P();
        JAir();
        LAir();
        UAir();
        IAir();
        HAir();
        // Protection is counted down after skills, so a grant made during this frame's calls is
        // already counted.
        Protect();

        Run();
        // Turning uses the state reached after movement and skill checks, so a skill started this
        // frame can still turn the character before locking.
        Flip();//转向检查 每个状态都会运行的 (转向相关的检查 必须写在速度检查及其他方法的下方
        
        // Jump reads isGround from this frame's VelocityMove but jumpAble from the previous frame.
        Jump();
        Fall();
        TouchFloorDetect();//触地检查


        //一些特殊 状态特效
        CheckIsBeenHurt();//受击后 一些状态表现
        HurtToIdle();//受击后 硬直结束 回到idle
        HurtFlyToLieDown();//界限击飞状态 检测 抵抗与否 归为倒地状态

        HitWall();
        
        //角色死亡检查
        Die();//角色是否死亡的检测
        Reborn();//角色 复活搓

    }
    private void UISet()
    {
        //UI
        if(HpBar != null)
        {
            // hp is clamped to a 0..1 bar scale. With hp 30 and maxHp 120 the bar's x scale is
            // 0.25.
            if(hp <= 0)
            {
                hpBarTmp = 0;
            }
            else if(hp >= maxHp)
            {
                hpBarTmp = 1;
            }
            else
            {
                hpBarTmp = hp / maxHp;
            }

            HpBar.localScale = new Vector3(hpBarTmp, 1, 1);

            // The player-controlled character gets a white bar; other characters use their team
            // colour. A team outside 1..4 leaves the colour unchanged.
            if (playMode == 1)
            {
                HpBarSprite.color = new Color(1, 1, 1, 1);
            }
            else
            {
                if (team == 1)
                {
                    HpBarSprite.color = new Color(0f, 0.5f, 1f, 1);
                }
                else if (team == 2)
                {
                    HpBarSprite.color = new Color(1f, 0.25f, 0.25f, 1);
                }
                else if (team == 3)
                {
                    HpBarSprite.color = new Color(0.25f, 1f, 0.25f, 1);
                }
                else if (team == 4)
                {
                    HpBarSprite.color = new Color(0.75f, 0.75f, 0, 1);
                }
            }
            
            
        }

        // Stamina can drop below zero, so it is clamped to 0..1 the same way as hp.
        if(StaminaBar != null)
        {
            if (stamina <= 0)
            {
                staminaBarTmp = 0;
            }
            else if (stamina >= maxStamina)
            {
                staminaBarTmp = 1;
            }
            else
            {
                staminaBarTmp = stamina / maxStamina;
            }

            StaminaBar.localScale = new Vector3(staminaBarTmp, 1, 1);
        }

        if(TeamSignSprite != null)
        {
            if (team == 1)
            {
                TeamSignSprite.color = new Color(0f, 0.5f, 1f, 1);
            }
            else if (team == 2)
            {
                TeamSignSprite.color = new Color(1f, 0.25f, 0.25f, 1);
            }
            else if (team == 3)
            {
                TeamSignSprite.color = new Color(0.25f, 1f, 0.25f, 1);
            }
            else if (team == 4)
            {
                TeamSignSprite.color = new Color(0.75f, 0.75f, 0, 1);
            }
        }

        if(charaGroundSpriteRenderer != null)
        {
            if (team == 1)
            {
                // Keeps the sprite's current alpha and only replaces the RGB with the team colour.
                charaGroundSpriteRenderer.color = new Color(0f, 0.5f, 1f, charaGroundSpriteRenderer.color.a);
            }
            else if (team == 2)
            {
                charaGroundSpriteRenderer.color = new Color(1f, 0.25f, 0.25f, charaGroundSpriteRenderer.color.a);
            }
            else if (team == 3)
            {
                charaGroundSpriteRenderer.color = new Color(0.25f, 1f, 0.25f, charaGroundSpriteRenderer.color.a);
            }
            else if (team == 4)
            {
                charaGroundSpriteRenderer.color = new Color(0.75f, 0.75f, 0, charaGroundSpriteRenderer.color.a);
            }
        }
    }


    /// <summary>
    /// Free input movement is allowed only in run, jump and jumpFall, and only after the hit stun
    /// has run out. Idle is not included; Run switches idle to run on input first.
    /// </summary>
    private void CommonMoveable()
    {
        //当角色的状态 处于可以自由移动状态时 且不处于受击硬直时 可以自由移动
        if (CheckAnimationIsPlaying("run") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("jumpFall") == 1)
        {
            if(cantMoveTime <= 0)
            {
                Moveable();
            }
            
            // Reaching a free-moving state ends any fast-fall or fast-fly knockback marker.
            isHurtFastFall = false;
            isHurtFastFly = false;
        }

        if (cantMoveTime >= 0)
        {
            // Counts down every frame and may end slightly below zero, which still counts as
            // expired.
            cantMoveTime -= Time.deltaTime;
        }
    }

    //角色“动画播放判定”
    public int CheckAnimationIsPlaying(string c)
    {
        // Checks layer 0's current state. It returns 1 or 0 rather than a bool, and every caller
        // compares the result with 1.
        if (myAnim.GetCurrentAnimatorStateInfo(0).IsName(c))
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    //角色 转向实际操作
    private void Flip()
    {
        //角色被打到 这些状态下可转向
        if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("run") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("jumpFall") == 1)//可以编辑角色行动
        {
            flipAble = 1;//角色改变转向
            isBeenHurtCanFlip = 0;//受击时 转向无效
        }
        else if (CheckAnimationIsPlaying("hurt") == 1 || CheckAnimationIsPlaying("hittenDown") == 1 || CheckAnimationIsPlaying("hurtFly1") == 1 || CheckAnimationIsPlaying("hurtFly2") == 1 || CheckAnimationIsPlaying("lieDown") == 1)//被击打时
        {
            flipAble = 0;
            isBeenHurtCanFlip = 1;//受击时 转向有效
        }
        else
        {
            isBeenHurtCanFlip = 0;
        }

        //角色方向 更新 与PLAYER一致
        directionY = ParentCharaCtrlCenter.inputVertical;
        if (flipAble == 1)//可以改变转向 则改变转向
        {
            // With flipAble 1, direction follows input. Facing only changes on -1 or 1, so
            // releasing the stick keeps the last facing.
            direction = ParentCharaCtrlCenter.inputHorizontal;
            if (direction == 1)
            {
                direction1 = 1;

            }
            else if (direction == -1)
            {
                direction1 = -1;
            }


        }

        //角色表现时 跟随direction状态
        if (direction1 == 1)
        {
            //角色表现时 跟随direction状态
            CharaPart.transform.rotation = Quaternion.Euler(0, 0, 0);
            GroundPart.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (direction1 == -1)
        {
            //角色表现时 跟随direction状态
            CharaPart.transform.rotation = Quaternion.Euler(0, 180, 0);
            GroundPart.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }

    
    /// <summary>
    /// Re-applies the rotation for the current facing without reading input.
    /// </summary>
    public void Direction1Flip()
    {
        //角色表现时 跟随direction状态
        if (direction1 == 1)
        {
            //角色表现时 跟随direction状态
            CharaPart.transform.rotation = Quaternion.Euler(0, 0, 0);
            GroundPart.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (direction1 == -1)
        {
            //角色表现时 跟随direction状态
            CharaPart.transform.rotation = Quaternion.Euler(0, 180, 0);
            GroundPart.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }
    //角色 位置状态是否在允许范围内
    //角色的运动 move类
    private void Moveable()//角色运动状态
    {
        // On the ground, input sets velocity only when the current speed is within CharaSpeedX/Y,
        // so faster knockback is left to friction. With CharaSpeedX 8, vx 20 stays 20 and vx 5
        // becomes 8 * direction.
        if (isGround == true)
        {
            if (direction != 0 || directionY != 0)
            {
                if (-CharaSpeedX <= vx && CharaSpeedX >= vx)
                {
                    vx = direction * CharaSpeedX;
                }
                if (-CharaSpeedY <= vy && CharaSpeedY >= vy)
                {
                    vy = directionY * CharaSpeedY;
                }
                
            }
        }
        else
        {
            // In the air, input takes over only from low speed, below half the air speed, or when
            // pushing the way the character already moves.
            if (direction != 0 && -CharaAirSpeedX*0.5f <= vx && CharaAirSpeedX*0.5f >= vx)
            {
                vx = direction * CharaAirSpeedX; 
            }
            else if(direction * vx >0)
            {
                vx = direction * CharaAirSpeedX;
            }
            else
            {
                // Without matching input, air speed decays by 1% per frame. The decay depends on
                // frame rate, not on deltaTime.
                vx *= 0.99f;
            }

            if (directionY != 0 && -CharaAirSpeedY * 0.5f <= vy && CharaAirSpeedY * 0.5f >= vy)
            {
                vy = directionY * CharaAirSpeedY;
            }
            else if (directionY * vy > 0)
            {
                vy = directionY * CharaAirSpeedY;
            }
            else
            {
                vy *= 0.99f;
            }
        }
    }



    private void StaminaRecover()//角色体力回复
    {
        if (stamina < maxStamina)
        {
            // Refills at 60 per second and is capped at maxStamina. A stamina of 140 with
            // maxStamina 150 and deltaTime 0.02 reaches 141.2.
            stamina += 60 * Time.deltaTime;//每秒恢复60点体力

            if (stamina > maxStamina)
            {
                stamina = maxStamina;
            }
            else if(stamina < -25)
            {
                stamina = -25;
            }
        }
    }
    private void CommonMpRecover()//角色的魔量普通回复
    {
        // Goes through AddMp, so mp does not regenerate while AddMp is frozen.
        AddMp(mpRecoverRate * Time.deltaTime);
    }

    //角色
    private void Jump()//角色跳跃动作
    {
        // jumpAble was set last frame, so a jump needs idle or run on the previous frame and
        // ground contact this frame. It only sets vz; VelocityMove raises the character on the
        // next frame.
        if (ParentCharaCtrlCenter.inputK && jumpAble == 1 && isGround == true)//编辑状态下 有按键K 可触发跳跃 地面跳跃状态机置0（使之不能再跳跃了) 且位置状态是落地的
        {

            GotoAndPlay("jump");//跳跃的动画帧数

            if(jumpEffect != null)
            {
                jumpEffect.AddEffect(jumpEffect.EffectPos[0].position.x, jumpEffect.EffectPos[0].position.y, CharaPart.transform.localPosition.y + jumpEffect.EffectPos[1].localPosition.y, direction1);
            }
            

            vz = jumpSpeed;//跳跃的速度
        }
        // Only idle and run allow a jump. Any other state, including attacks, clears it for the
        // next frame.
        if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("run") == 1)//在空中无法跳
        {
            jumpAble = 1;
        }
        else
        {
            jumpAble = 0;
        }
    }
    private void Fall()//角色下落相关
    {
        // Above 0.5 upward speed the jump animation is shown, otherwise jumpFall. The swap is
        // skipped while hit stun runs so a launch animation isn't replaced.
        if (vz > 0.5)//角色向上跳时 下落状态关闭
        {
            if (CheckAnimationIsPlaying("jumpFall") == 1)
            {
                if (hurtToIdleTime <= 0.02f)//当oBaseCharaAttacker表现为弹飞的时候 不会播放落下动画
                {
                    GotoAndPlay("jump");
                }

            }
        }
        else//角色向下跳时 下落状态打开
        {
            if (CheckAnimationIsPlaying("jump") == 1)
            {
                if (hurtToIdleTime <= 0.02f)//当oBaseCharaAttacker表现为弹飞的时候 不会如播放跳起动画
                {
                    GotoAndPlay("jumpFall");
                }
            }
        }

        // Landing from jumpFall plays jumpStop with its dust effect.
        if (isGround)
        {
            if (CheckAnimationIsPlaying("jumpFall") == 1)
            {
                if (jumpStopEffect != null)
                {
                    jumpStopEffect.AddEffect(jumpStopEffect.EffectPos[0].position.x, jumpStopEffect.EffectPos[0].position.y, CharaPart.transform.localPosition.y + jumpStopEffect.EffectPos[1].localPosition.y, direction1);
                }
                GotoAndPlay("jumpStop");
            }

        }
        else//角色离地面有距离时 受到状态 受击 导致落下动画无法播放 需要去掉
        {
            // Idle or run while airborne, for example after being pushed off a height, switches to
            // jumpFall unless hit stun is running.
            if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("run") == 1)
            {
                if(hurtToIdleTime <= 0.02f)
                {
                    GotoAndPlay("jumpFall");
                }
                
            }

        }


        

        // hurtFall turns on below -10 and only turns off once vz rises above 0, so it stays on
        // while vz is between -10 and 0.
        if (vz < -10f)
        {
            //如果在受击的状态下处于vz速度小于-10 则用角色“下落状态”表现
            myAnim.SetBool("hurtFall", true);
        }
        else
        {
            //如果在受击的状态下处于vz速度大于0 则用角色“下落状态”取消
            if (vz > 0f)
            {
                myAnim.SetBool("hurtFall", false);

            }
        }
    }

    private void TouchFloorDetect()
    {
        if (isTouchFloor == true)
        {
            if (TouchFloorPos != null)
            {
                // posZ here is this frame's height from VelocityMove. The animation is replayed
                // every frame while the marker is at or below ground and isTouchFloor stays true.
                if (posZ+ TouchFloorPos.localPosition.y <= 0f)
                {
                    if (touchFloorToPlay != null)
                    {
                        GotoAndPlay(touchFloorToPlay);
                    }


                }
            }
        }
    }



    private void HurtToIdle()//被攻击后 回到idle
    {
        // The hurt state ends once the stun timer is at or below 0.02, going through GotoIdle so
        // the usual protection rules apply.
        if (CheckAnimationIsPlaying("hurt") == 1)//处于
        {
            if(hurtToIdleTime <= 0.02f)
            {
                GotoIdle();
            }
        }
        // The timer snaps to exactly 0 once it is at or below 0.01, so it never goes negative
        // here.
        if (hurtToIdleTime > 0.01f)
        {
            hurtToIdleTime -= Time.deltaTime;
        }
        else
        {
            hurtToIdleTime = 0;
        }
    }
    private void HurtFlyToLieDown()//受击飞 地面额 检查
    {
        // Launched bodies that land (vz at most 1, which a landing guarantees because VelocityMove
        // zeroes vz) fall into lieDown and keep a quarter of their ground speed.
        if (CheckAnimationIsPlaying("hurtFly1") == 1 || CheckAnimationIsPlaying("hittenDown") == 1)
        {
            if(isGround == true && vz <= 1)
            {
                if(isHurtFastFall==true)
                {
                    if (isGround == true && HitFloorHeavyEffect != null)
                    {
                        HitFloorHeavyEffect.AddEffect(HitFloorHeavyEffect.EffectPos[0].position.x, HitFloorHeavyEffect.EffectPos[0].position.y, CharaPart.transform.localPosition.y + HitFloorHeavyEffect.EffectPos[1].localPosition.y, direction1);
                    }
                    GotoAndPlay("lieDown");
                    isHurtFastFall = false;
                }
                else
                {
                    if (isGround == true && HitFloor1Effect != null)
                    {
                        HitFloor1Effect.AddEffect(HitFloor1Effect.EffectPos[0].position.x, HitFloor1Effect.EffectPos[0].position.y, CharaPart.transform.localPosition.y + HitFloor1Effect.EffectPos[1].localPosition.y, direction1);
                    }
                    GotoAndPlay("lieDown");
                }
                
                vx = 0.25f * vx;
                vy = 0.25f * vy;
            }
        }
        else if(CheckAnimationIsPlaying("hurtFly2") == 1)//如果在倒地状态 则再触地时变成躺下状态
        {
           
            // hurtFly2 lands into lieDown only on a fast fall. Otherwise it bounces back into
            // hurtFly1 at 80% ground speed.
            if (isGround == true && vz <= 1)
            {
                if (isHurtFastFall == true)
                {
                    if (isGround == true && HitFloorHeavyEffect != null)
                    {
                        HitFloorHeavyEffect.AddEffect(HitFloorHeavyEffect.EffectPos[0].position.x, HitFloorHeavyEffect.EffectPos[0].position.y, CharaPart.transform.localPosition.y + HitFloorHeavyEffect.EffectPos[1].localPosition.y, direction1);
                    }
                    GotoAndPlay("lieDown");
                    isHurtFastFall = false;
                    vx = 0.25f * vx;
                    vy = 0.25f * vy;
                }
                else
                {
                    if (isGround == true && HitFloor2Effect != null)
                    {
                        HitFloor2Effect.AddEffect(HitFloor2Effect.EffectPos[0].position.x, HitFloor2Effect.EffectPos[0].position.y, CharaPart.transform.localPosition.y + HitFloor2Effect.EffectPos[1].localPosition.y, direction1);
                    }
                    GotoAndPlay("hurtFly1");//再返回hurtFly1
                    vx = 0.8f * vx;
                    vy = 0.8f * vy;
                    // The bounce height is half the landing speed, but at least 15. A landing at
                    // vz -60 bounces at 30, and one at -20 bounces at 15.
                    vz = Mathf.Max(15f,-0.5f * vz_luodi);
                }
                
            }
        }
    }
    private void HitWall()
    {

        if (CheckAnimationIsPlaying("hurt") == 1 || CheckAnimationIsPlaying("hurtFly1") == 1 || CheckAnimationIsPlaying("hurtFly2") == 1 || CheckAnimationIsPlaying("hittenDown") == 1)
        {
            // A fast knockback that reaches a wall rebounds once; clearing isHurtFastFly stops it
            // firing again.
            if(isHurtFastFly == true && isBodyHitWall == true)
            {
                isHurtFastFly = false;
                if(HitWallEffect!=null)
                {
                    HitWallEffect.AddEffect(HitWallEffect.EffectPos[0].position.x, HitWallEffect.EffectPos[0].position.y, CharaPart.transform.localPosition.y + HitWallEffect.EffectPos[1].localPosition.y, direction1);
                }
                // Reverses and damps the motion and adds an upward pop. With vx 100, vy 10 and vz
                // 0 the result is vx -20, vy 4, vz 30.
                AbsolutelyMoveXYZ(-vx * 0.2f, vy * 0.4f, vz*0.2f+30f);
            }
        }
    }
    private void Run()
    {
        // Any stick input turns idle into run, and no input turns run into runStop. Other states
        // are not touched.
        if (direction != 0 || directionY != 0)//角色跑步 奔跑状态取消
        {
            if (CheckAnimationIsPlaying("idle") == 1)
            {
                GotoAndPlay("run");
            }
        }
        else
        {
            if (CheckAnimationIsPlaying("run") == 1)
            {
                GotoAndPlay("runStop");
            }
        }
    }
    private void BasicSkillCheck()
    {
        // Dashing is allowed from neutral states and most hurt states, including getUp, so a dash
        // can break a combo. Ground attacks need idle or run, and air attacks need jump or
        // jumpFall.
        if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("run") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("jumpFall") == 1 || CheckAnimationIsPlaying("hurt") == 1 || CheckAnimationIsPlaying("hurtFly1") == 1 || CheckAnimationIsPlaying("hittenDown") == 1 || CheckAnimationIsPlaying("getUp") == 1)
        {
            isDashable = true;

            if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("run") == 1)
            {
                isAttackableGround = true;
            }
            else
            {
                isAttackableGround = false;
            }

            if ( CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("jumpFall") == 1)
            {
                isAttackableAir = true;
            }
            else
            {
                isAttackableAir = false;
            }
        }
        else
        {
            isDashable = false;
            isAttackableGround = false;
            isAttackableAir = false;
        }
    }
    private void Dash()
    {
        //冲刺相关时间控制
        if (tmpCantDashTime > Time.deltaTime)
        {
            tmpCantDashTime -= Time.deltaTime;
        }
        else
        {
            tmpCantDashTime = 0;
        }

        //冲刺系列动作
        if (dashNum > 0 && ParentCharaCtrlCenter.inputO == true && isDashable == true)//chara处于地面状态 且chara的状态机正是操控状态 并且野按下了O键
        {
            if(tmpCantDashTime <= 0.01f)
            {
                // A dash from a hurt state becomes HurtDash. It refills stamina and costs two
                // charges directly, so one charge left becomes -1. This path does not update
                // tmpMinDashNum.
                if (CheckAnimationIsPlaying("hurt") == 1 || CheckAnimationIsPlaying("hurtFly1") == 1 || CheckAnimationIsPlaying("hurtFly2") == 1 || CheckAnimationIsPlaying("hittenDown") == 1)
                {
                    RecoverAllStamina();
                    GotoAndPlay("HurtDash");
                    dashNum -= 2;
                }
                else
                {
                    // A normal dash only switches state. Spending the charge is left to
                    // DashNumSubtract.
                    GotoAndPlay("Dash");//转换chara的状态 到Dash状态
                }
            }
            
        }

        // Below the maximum, the timer runs down and each expiry restores one charge, raising the
        // count by 1 even from a negative value.
        if(dashNum < maxDashNum)
        {
            if(tmpDashCD > 0)
            {
                tmpDashCD -= Time.deltaTime;
            }
            else
            {
                tmpDashCD = dashCD;
                dashNum += 1;
            }

            if(dashNum>0)
            {
                // With charges left, the ratio is the part of the current recharge still to wait.
                // With dashCD 2 and 0.5 s left it is 0.25.
                dashCD_ratio = tmpDashCD / dashCD;
            }
            else
            {
                // In debt, the ratio stretches over the whole debt. With dashCD 2, dashNum -1,
                // tmpMinDashNum -1 and 1.5 s left, it is (1.5 + 2) / (2 + 2) = 0.875.
                dashCD_ratio = (tmpDashCD - dashNum * dashCD) / (dashCD - tmpMinDashNum * dashCD);
            }
            
        }

        if (imageDash != null)
        {
            if (dashNum < 1)
            {
                imageDash.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageDash.color = new Color(1f, 1f, 1f, 1);
            }
            
        }
    }
    private void J()
    {
        //J系列
        if (jNum > 0 && ParentCharaCtrlCenter.inputJ == true && isAttackableGround == true)
        {
            GotoAndPlay("J");//转换chara的状态 到J状态
        }
        if (jNum < maxJNum)
        {
            if(tmpJCD > 0)
            {
                tmpJCD -= Time.deltaTime;
            }
            else
            {
                tmpJCD = jCD;
                jNum += 1;
            }
            if (jNum > 0)
            {
                jCD_ratio = tmpJCD / jCD;
            }
            else
            {
                jCD_ratio = (tmpJCD - jNum * jCD) / (jCD - tmpMinJNum * jCD);
            }
        }
        if (imageJ != null)
        {
            if (jNum < 1)
            {
                imageJ.color = new Color(0.4f, 0.4f, 0.4f, 1);//不可用时图片变暗
            }
            else
            {
                imageJ.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void L()
    {
        //L系列
        if (lNum > 0 && ParentCharaCtrlCenter.inputL == true && mp >= lMp && isAttackableGround == true)
        {
            GotoAndPlay("L");//转换chara的状态 到L状态
        }
        if (lNum < maxLNum)
        {
            if (tmpLCD > 0)
            {
                tmpLCD -= Time.deltaTime;
            }
            else
            {
                tmpLCD = lCD;
                lNum += 1;
            }
            if (lNum > 0)
            {
                lCD_ratio = tmpLCD / lCD;
            }
            else
            {
                lCD_ratio = (tmpLCD - lNum * lCD) / (lCD - tmpMinLNum * lCD);
            }
        }


        if (imageL != null)
        {
            if (lNum < 1 || mp < lMp)
            {
                imageL.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageL.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void U()
    {
        //U系列
        if (uNum > 0 && ParentCharaCtrlCenter.inputU == true && mp >= uMp && isAttackableGround == true)
        {
            GotoAndPlay("U");//转换chara的状态 到U状态
        }
        if (uNum < maxUNum)
        {
            if (tmpUCD > 0)
            {
                tmpUCD -= Time.deltaTime;
            }
            else
            {
                tmpUCD = uCD;
                uNum += 1;
            }
            if (uNum > 0)
            {
                uCD_ratio = tmpUCD / uCD;
            }
            else
            {
                uCD_ratio = (tmpUCD - uNum *uCD) / (uCD - tmpMinUNum * uCD);
            }
        }
        if (imageU != null)
        {
            if (uNum < 1 || mp < uMp)
            {
                imageU.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageU.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void I()
    {
        //I系列
        if (iNum > 0 && ParentCharaCtrlCenter.inputI == true && mp >= iMp && isAttackableGround == true)
        {
            GotoAndPlay("I");//转换chara的状态 到I状态
        }
        if (iNum < maxINum)
        {
            if (tmpICD > 0)
            {
                tmpICD -= Time.deltaTime;
            }
            else
            {
                tmpICD = iCD;
                iNum += 1;
            }
            if (iNum >0)
            {
                iCD_ratio = tmpICD / iCD;
            }
            else
            {
                iCD_ratio = (tmpICD - iNum * iCD) / (iCD - tmpMinINum * iCD);
            }
        }

        if (imageI != null)
        {
            if (iNum < 1 || mp < iMp)
            {
                imageI.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageI.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void H()
    {
        //H系列
        if (hNum > 0 && ParentCharaCtrlCenter.inputH == true && mp >= hMp && fireMp >= hFireMp && isAttackableGround == true)
        {
            GotoAndPlay("H");//转换chara的状态 到H状态
        }
        if (hNum < maxHNum)
        {
            if (tmpHCD > 0)
            {
                tmpHCD -= Time.deltaTime;
            }
            else
            {
                tmpHCD = hCD;
                hNum += 1;
            }
           
        }
        // For H, P and the air skills the ratio is recomputed every frame, even at full charges.
        if (hNum >0)
        {
            hCD_ratio = tmpHCD / hCD;
        }
        else
        {
            hCD_ratio = (tmpHCD - hNum * hCD) / (hCD - tmpMinHNum * hCD);
        }

        if (imageH != null)
        {
            if (hNum < 1 || mp < hMp || fireMp < hFireMp)
            {
                imageH.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageH.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void P()
    {

        //P系列
        if (pNum > 0 && ParentCharaCtrlCenter.inputP == true && mp >= pMp && fireMp >= pFireMp && isAttackableGround == true)
        {
            GotoAndPlay("P");//转换chara的状态 到P状态
        }
        if (pNum < maxPNum)
        {
            if (tmpPCD > 0)
            {

                tmpPCD -= Time.deltaTime;
            }
            else
            {
                tmpPCD = pCD;
                pNum += 1;
            }
            
        }
        if (pNum > 0)
        {
            pCD_ratio = tmpPCD / pCD;
        }
        else
        {
            pCD_ratio = (tmpPCD - pNum * pCD) / (pCD - tmpMinPNum * pCD);
        }

        if (imageP != null)
        {
            if (pNum < 1 || mp < pMp || fireMp < pFireMp)
            {
                imageP.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageP.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void JAir()
    {
        //JAir系列
        if (jAirNum > 0 && ParentCharaCtrlCenter.inputJ == true && isAttackableAir == true)
        {
            GotoAndPlay("JAir");//转换chara的状态 到JAir状态
        }
        if (jAirNum < maxJAirNum)
        {
            if (tmpJAirCD > 0)
            {
                tmpJAirCD -= Time.deltaTime;
            }
            else
            {
                tmpJAirCD = jAirCD;
                jAirNum += 1;
            }
            
        }
        if (jAirNum > 0)
        {
            jAirCD_ratio = tmpJAirCD / jAirCD;
        }
        else
        {
            jAirCD_ratio = (tmpJAirCD - jAirNum * jAirCD) / (jAirCD - tmpMinJAirNum * jAirCD);
        }

        if (imageJAir != null)
        {
            if (jAirNum < 1)
            {
                imageJAir.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageJAir.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void LAir()
    {
        //LAir系列
        if (lAirNum > 0 && ParentCharaCtrlCenter.inputL == true && mp >= lAirMp && isAttackableAir == true)
        {
            GotoAndPlay("LAir");//转换chara的状态 到LAir状态
        }
        if (lAirNum < maxLAirNum)
        {
            if (tmpLAirCD > 0)
            {
                tmpLAirCD -= Time.deltaTime;
            }
            else
            {
                tmpLAirCD = lAirCD;
                lAirNum += 1;
            }
           
        }
        if (lAirNum > 0)
        {
            lAirCD_ratio = tmpLAirCD / lAirCD;
        }
        else
        {
            lAirCD_ratio = (tmpLAirCD - lAirNum * lAirCD) / (lAirCD - tmpMinLAirNum * lAirCD);
        }

        if (imageLAir != null)
        {
            if (lAirNum < 1 || mp < lAirMp)
            {
                imageLAir.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageLAir.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void UAir()
    {
        //UAir系列
        if (uAirNum > 0 && ParentCharaCtrlCenter.inputU == true && mp >= uAirMp && isAttackableAir == true)
        {
            GotoAndPlay("UAir");//转换chara的状态 到UAir状态
        }
        if (uAirNum < maxUAirNum)
        {
            if (tmpUAirCD > 0)
            {
                tmpUAirCD -= Time.deltaTime;
            }
            else
            {
                tmpUAirCD = uAirCD;
                uAirNum += 1;
            }
            
        }
        if (uAirNum >0)
        {
            uAirCD_ratio = tmpUAirCD / uAirCD;
        }
        else
        {
            uAirCD_ratio = (tmpUAirCD - uAirNum * uAirCD) / (uAirCD - tmpMinUAirNum * uAirCD);
        }

        if (imageUAir != null)
        {
            if (uAirNum < 1 || mp < uAirMp)
            {
                imageUAir.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageUAir.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void IAir()
    {
        //IAir系列
        if (iAirNum > 0 && ParentCharaCtrlCenter.inputI == true && mp >= iAirMp && isAttackableAir == true)
        {
            GotoAndPlay("IAir");//转换chara的状态 到IAir状态
        }
        if (iAirNum < maxIAirNum)
        {
            if (tmpIAirCD > 0)
            {
                tmpIAirCD -= Time.deltaTime;
            }
            else
            {
                tmpIAirCD = iAirCD;
                iAirNum += 1;
            }
            
        }
        if (iAirNum > 0)
        {
            iAirCD_ratio = tmpIAirCD / iAirCD;
        }
        else
        {
            iAirCD_ratio = (tmpIAirCD - iAirNum * iAirCD) / (iAirCD - tmpMinIAirNum * iAirCD);
        }

        if (imageIAir != null)
        {
            if (iAirNum < 1 || mp < iAirMp)
            {
                imageIAir.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageIAir.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }
    private void HAir()
    {
        //HAir系列
        if (hAirNum > 0 && ParentCharaCtrlCenter.inputH == true && mp >= hAirMp && fireMp >= hAirFireMp && isAttackableAir == true)
        {
            GotoAndPlay("HAir");//转换chara的状态 到HAir状态
        }
        if (hAirNum < maxHAirNum)
        {
            if (tmpHAirCD > 0)
            {
                tmpHAirCD -= Time.deltaTime;
            }
            else
            {
                tmpHAirCD = hAirCD;
                hAirNum += 1;
            }
            
        }
        if (hAirNum >0)
        {
            hAirCD_ratio = tmpHAirCD / hAirCD;
        }
        else
        {
            hAirCD_ratio = (tmpHAirCD - hAirNum * hAirCD) / (hAirCD - tmpMinHAirNum * hAirCD);
        }

        if (imageHAir != null)
        {
            if (hAirNum < 1 || mp < hAirMp || fireMp < hAirFireMp)
            {
                imageHAir.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                imageHAir.color = new Color(1f, 1f, 1f, 1);
            }
        }
    }

    public void Protect()
    // 所有隐身相关全部放到这
    {
        // Counts down only while positive.
        if(protectTime > 0)
        {
            protectTime -= Time.deltaTime;
        }

        if (protectTime > 0.04)
        {
            // Switches to half transparency once, on the frame protection starts, by replacing
            // each renderer's material instance with a copy at alpha 0.5 and destroying the old
            // instance.
            if (isProtect == false)
            {
                isProtect = true;

                for (int i = 0; i < CharaSpriteRenderer.Length; i++)//chara部分特效精灵
                {
                    if (CharaSpriteRenderer[i] != null)
                    {
                        // Reading .material gives the renderer its own material instance, so the
                        // alpha change affects only this character.
                        Material tmp = new Material(CharaSpriteRenderer[i].material);
                        Color tmpColor = tmp.color;
                        tmpColor.a = 0.5f;
                        tmp.color = tmpColor;

                        Destroy(CharaSpriteRenderer[i].material);
                        CharaSpriteRenderer[i].material = tmp;
                    }
                }
            }
        }
        if (protectTime < 0.02)
        {
            // Restores alpha 1 the same way once the time has fallen below 0.02.
            if (isProtect == true)
            {
                isProtect = false;

                for (int i = 0; i < CharaSpriteRenderer.Length; i++)//chara部分特效精灵
                {
                    if (CharaSpriteRenderer[i] != null)
                    {
                        Material tmp = new Material(CharaSpriteRenderer[i].material);

                        Color tmpColor = tmp.color;
                        tmpColor.a = 1f;
                        tmp.color = tmpColor;

                        Destroy(CharaSpriteRenderer[i].material);
                        CharaSpriteRenderer[i].material = tmp;
                    }
                }
            }
        }
    }


    //角色死亡相关
    //角色属性恢复
    public void BasicInfoRestart()
    {
        // Clears isDead, refills every charge pool except P, and restarts the matching recharge
        // timers. hp, mp and stamina are restored separately by RecoverAllHpAndMp.
        isDead = false;

        dashNum = maxDashNum;
        jNum = maxJNum;
        lNum = maxLNum;
        uNum = maxUNum;
        iNum = maxINum;
        hNum = maxHNum;
        jAirNum = maxJAirNum;
        lAirNum = maxLAirNum;
        uAirNum = maxUAirNum;
        iAirNum = maxIAirNum;
        hAirNum = maxHAirNum;



        tmpDashCD = dashCD;
        tmpJCD = jCD;
        tmpLCD = lCD;
        tmpUCD = uCD;
        tmpICD = iCD;
        tmpHCD = hCD;
        tmpJAirCD = jAirCD;
        tmpLAirCD = lAirCD;
        tmpUAirCD = uAirCD;
        tmpIAirCD = iAirCD;
        tmpHAirCD = hAirCD;
    }
    public void RecoverAllHpAndMp()
    {
        // Refills hp, mp and stamina; fireMp is not touched.
        hp = maxHp;
        mp = maxMp;
        stamina = maxStamina;
    }

    //角色死亡控制部分
    public void Die()//角色死亡状态
    {
        // Death is counted only once the body is in lieDown with detection on. isDead stops the
        // same death from being counted twice.
        if (hp <= 0)//当角色血量hp不大于0时 判断为角色死亡
        {
            
            if (CheckAnimationIsPlaying("lieDown") == 1 && deathDetection == true && isDead == false)
            {
                isDead = true;
                
                // Increments this character's death count and, if an attacker is known, that
                // attacker's kill count.
                ParentCharaCtrlCenter.deathNum += 1;
                if (BeenAttackedChara != null)
                {
                    BeenAttackedChara.ParentCharaCtrlCenter.killNum += 1;
                }
                
                if (deathSound != null)
                {
                    AdManager.ad.PlayOneShot(deathSound);
                }

                // Starts the respawn countdown before switching to die, so Reborn has a full timer
                // from the first frame of die.
                tmpDeathCD = deathCD;//初始化复活计时器
                SetFlipAble(0);//角色朝向无法转向（动画播放期间）


                Reborn();

 
                GotoAndPlay("die");//转换角色状态机到死亡
                BeenDefeatedChara = BeenAttackedChara;//死亡后 将击杀他的角色对象 传给BeenDefeatedChara

                // Needs TheGameCtrl and TargetCameraFollow to exist; only a missing defeat-info
                // controller is checked here.
                if (ParentCharaCtrlCenter.TheGameCtrl.TargetCameraFollow.TheDefeatInfoCtrl != null)
                {
                    ParentCharaCtrlCenter.TheGameCtrl.TargetCameraFollow.TheDefeatInfoCtrl.DefeatInfoStart(BeenDefeatedChara, this);
                }
                if (BeenDefeatedChara != null && BeenDefeatedChara.BeenDefeatedChara == this)
                    BeenDefeatedChara.BeenDefeatedChara = null;
            }
            // A character at zero hp in any other state, such as still standing or in an attack,
            // is forced into hurtFly2. HurtFlyToLieDown then brings it to lieDown on landing,
            // where the death can be counted.
            if (CheckAnimationIsPlaying("lieDown") != 1 && CheckAnimationIsPlaying("hurtFly1") != 1 && CheckAnimationIsPlaying("hurtFly2") != 1 && CheckAnimationIsPlaying("hittenDown") != 1 && CheckAnimationIsPlaying("die") != 1)
            {
                SetFlipAble(0);//让无法转向
                GotoAndPlay("hurtFly2");//转换角色动作到下落 （避免角色还在被击打状态下 tmp死亡）执行死亡方法时 不出现只有渲染而无识别的状态

            }
        }

    }
    public void Reborn()//角色 复活重生
    {

        if (CheckAnimationIsPlaying("die") == 1)
        {
            // Counts down only while at least one frame's time remains, so the timer stops just
            // above zero.
            if (tmpDeathCD >= Time.deltaTime)//角色死亡时 对角色复活时间进行计时
            {
                tmpDeathCD -= Time.deltaTime;//角色死亡计时器开始计时
            }

            // Whole seconds left, truncated: 2.7 seconds gives 2.
            tmpDeathCDInt = (int)tmpDeathCD;//每隔一秒将tmpDeathCD（重生计时器）同步到死亡游戏机制的UI表现

            // Once less than a frame remains, the character respawns. It moves near its born
            // position, refills hp, mp, stamina and charges, then GotoIdle picks idle or jumpFall
            // from isGround.
            if (tmpDeathCD < Time.deltaTime)//达到计时时便重生
            {
                MoveToBornPos();
                RecoverAllHpAndMp();
                BasicInfoRestart();
                GotoIdle();
            }

            if (RebornBar != null)
            {
                // Bar fill is 1 - remaining/total, clamped to 0..1. With deathCD 5 and 2 seconds
                // left it shows 0.6.
                if (tmpDeathCD >= deathCD)
                {
                    rebornBarTmp = 0;
                }
                else if (tmpDeathCD <= 0)
                {
                    rebornBarTmp = 1;
                }
                else
                {
                    rebornBarTmp = 1 - tmpDeathCD / deathCD;
                }

                RebornBar.localScale = new Vector3(rebornBarTmp, 1, 1);
            }
        }
    }

    public void MoveToBornPos()//角色回到原有出生地
    {
        // Each axis gets an independent random offset in [-4, 4]. Height is not reset here.
        transform.position = new Vector2(BornPosX+Random.Range(-4f, 4f), BornPosY+Random.Range(-4f, 4f));
    }

    //受击方法 BeenHurt(重点！！！！)
    private int StaminaCheck()
    {
        // Neutral, movement and hurt states demand 200 stamina to resist a hit. Any other state,
        // such as an attack or dash, demands only 0, so non-negative stamina gives armour there.
        // In idle, stamina 150 minus a 30 break leaves 120, which is below 200, so the hit
        // staggers.
        if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("run") == 1 || CheckAnimationIsPlaying("runStop") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("jumpFall") == 1 || CheckAnimationIsPlaying("jumpStop") == 1 || CheckAnimationIsPlaying("hurt") == 1 || CheckAnimationIsPlaying("hurtFly1") == 1 || CheckAnimationIsPlaying("hurtFly2") == 1 || CheckAnimationIsPlaying("hittenDown") == 1 || CheckAnimationIsPlaying("lieDown") == 1)
        {
            return 200;
        }
        else
        {
            return 0;
        }


    }
    private void CheckIsBeenHurt()
    {
        //使之可以 判断是否受击
        if (CheckAnimationIsPlaying("hurt") == 1 || CheckAnimationIsPlaying("hurtFly1") == 1 || CheckAnimationIsPlaying("hurtFly2") == 1 || CheckAnimationIsPlaying("hittenDown") == 1)
        {
            isBeenHurt = true;
        }
        else
        {
            isBeenHurt = false;
        }
    }
    /// <summary>
    /// breakDefence lowers stamina and may exceed damage against shields. hitType chooses a special
    /// effect, hurtType the reaction (0 adds speed; 1 to 4 set it). hit* values are stagger
    /// velocities, break* values are armoured knockback, and hurtTime and cantDashTime are stun
    /// lengths.
    /// </summary>
    public void BeenHurt(float breakDefence, float damage, int hitType, int hurtType, float hurtTime, float hitX, float hitY, float hitZ, float breakX, float breakY, float breakZ, float cantDashTime)//均为attacker传来
    {
        if(isHitBack == true && hitBackToPlay!= null)
        {
            GotoAndPlay(hitBackToPlay);
        }
        else
        {
            shieldSum = tmpShield + superShield;

            //攻防相关数据处理
            float shieldDamage = Mathf.Max(damage, breakDefence);//考虑到穿甲破坏防御的问题， 差额由计算得出 为破防戒指时 amplifyDefence=amplifyDefence；反之amplifyDefence=damage

            if (shieldSum > 0.01f)
            {
                // When shields cover it, tmpShield is drained first and superShield takes the
                // rest, and hp loses 20%. With tmpShield 30, superShield 40 and a 50 charge, both
                // end at 0 and 20 and hp drops by 10.
                if (shieldSum >= shieldDamage)//部分伤害来源于盾防
                {
                    if(tmpShield > shieldDamage)
                    {
                        tmpShield -= shieldDamage;
                    }
                    else
                    {
                        superShield -= shieldDamage - tmpShield;
                        tmpShield = 0;
                    }

                    hp -= Mathf.Max(0.2f * shieldDamage, 0);
                }
                else//完全破防！！！
                {
                    // When the shield breaks, both layers are cleared and hp loses the plain
                    // damage minus the old shield total. With shields 30, damage 50 and
                    // breakDefence 80, hp drops by 20.
                    tmpShield = 0;
                    superShield = 0;
                    hp -= Mathf.Max(damage - shieldSum, 0);
                }
            }
            else
            {
                // Without shields, hp loses the damage; negative damage is treated as 0.
                hp -= Mathf.Max(damage, 0);
            }

            //包括强霸体效果 和弱霸体效果
            shieldSum = tmpShield + superShield;
            stamina -= breakDefence;

            // Movement lock is hurtTime clamped to 0.1..0.3 seconds: 0.05 becomes 0.1 and 0.5
            // becomes 0.3.
            cantMoveTime = Mathf.Min(0.3f, Mathf.Max(0.1f, hurtTime));

            // With enough stamina for the current state, or more than 0.5 shield left, the hit
            // does not stagger. Only knockback and the defend effect follow.
            if (stamina >= StaminaCheck() || shieldSum > 0.5f)
            {

                // Only hurt types 1 to 3 move an armoured character; types 0 and 4 leave its
                // velocity alone.
                if (hurtType == 1 || hurtType == 2 || hurtType == 3)
                {
                    //角色受击时的移动控制
                    if (Mathf.Abs(vx) > 15)
                    {
                        if (Mathf.Abs(vx + direction1 * breakX) < Mathf.Abs(vx))
                        {
                            vx += direction1 * breakX;
                        }
                        else
                        {
                            vx = direction1 * breakX;
                        }
                    }
                    else
                    {
                        vx = direction1 * breakX;
                    }
                    
                    // vy follows the same rule as vx, except breakY is not tied to facing.
                    if(Mathf.Abs(vy) > 15)
                    {
                        if (Mathf.Abs(vy + breakY) < Mathf.Abs(vy))
                        {
                            vy += breakY;
                        }
                        else
                        {
                            vy = breakY;
                        }
                    }
                    else
                    {
                        vy = breakY;
                    }

                    // vz follows the same rule. Only vx and vy reach the rigidbody; vz is picked
                    // up by VelocityMove.
                    if (Mathf.Abs(vz) > 15)
                    {
                        if (Mathf.Abs(vz + breakZ) < Mathf.Abs(vz))
                        {
                            vz += breakZ;
                        }
                        else
                        {
                            vz = breakZ;
                        }
                    }
                    else
                    {
                        vz = breakZ;
                    }

                    myRigidbody.velocity = new Vector2(vx, vy);
                }

                //强霸体表现
                if(DefendEffect != null)
                {
                    DefendEffect.AddEffect(DefendEffect.EffectPos[0].position.x, DefendEffect.EffectPos[0].position.y, CharaPart.transform.localPosition.y + DefendEffect.EffectPos[1].localPosition.y, direction1);
                }

            }
            else
            {
                // A stagger locks turning and extends the post-hit dash lockout to at least
                // cantDashTime.
                flipAble = 0;

                if(tmpCantDashTime < cantDashTime)
                {
                    tmpCantDashTime = cantDashTime;
                }

                // Types 1 to 4 replace velocity and type 0 adds to it. x is applied relative to
                // the victim's own facing.
                if (hurtType == 1 || hurtType == 2 || hurtType == 3 || hurtType == 4)
                {
                    //不可中断攻击
                    MoveXYZ(hitX, hitY, hitZ);
                }
                else if (hurtType == 0)
                {
                    //可被中断的攻击
                    AddSpeed(hitX, hitY, hitZ);
                }

                // A steep downward hit (hitZ of -50 or lower) marks a fast fall for the landing
                // effect.
                if(hitZ <= -50)
                {
                    isHurtFastFall = true;
                }
                else
                {
                    isHurtFastFall = false;
                }

                // Type 0 hits leave the fast-fly marker unchanged.
                if(hurtType != 0)
                {
                    if (Mathf.Abs(hitX) >= 80)
                    {
                        isHurtFastFly = true;
                    }
                    else
                    {
                        isHurtFastFly = false;
                    }
                }
                

                //----------------------------attackClass

                if (hp > 0)
                {
                    // Types 1 and 4 relaunch a body that is already down. Type 1 counts hurtFly1,
                    // hittenDown and lieDown as down; type 4 counts only lieDown. A standing
                    // target gets the plain hurt state.
                    if (hurtType == 1 || hurtType == 4)//游戏开发时 先安排默认1 作为受击打而飞的状态
                    {
                        //发射器击打的角色音效
                        bool isLaunched = false;
                        if(hurtType == 1)
                        {
                            if (CheckAnimationIsPlaying("hurtFly1") == 1 || CheckAnimationIsPlaying("hittenDown") == 1 || CheckAnimationIsPlaying("lieDown") == 1)
                            {
                                isLaunched = true;
                            }
                        }
                        else if(hurtType == 4)
                        {
                            if (CheckAnimationIsPlaying("lieDown") == 1)
                            {
                                isLaunched = true;
                            }
                        }

                        if (isLaunched == true)
                            {
                                // Random.Range with ints excludes the upper bound, so this picks
                                // 0..9 and plays the sound on 4 of 10 hits.
                                if (Random.Range(0, 10) <= 3)
                                {
                                    if (hurtSound1 != null)
                                    {
                                        AdManager.ad.PlayOneShot(hurtSound1);
                                    }
                                }

                                // A relaunch with hitZ of -10 or higher goes into hurtFly1; a
                                // steeper downward hit goes into hittenDown.
                                if (hitZ >= -10)
                                {
                                    //转换为Fly1
                                    GotoAndPlay("hurtFly1");
                                    // A weak upward relaunch with hitZ from 0 to 20 is raised to a
                                    // vertical speed of 20. hitZ 5 becomes vz 20.
                                    if(hitZ >= 0f && hitZ <= 20f)
                                    {
                                        MoveXYZ(hitX, hitY, 20);
                                    }
                                }
                                else
                                {
                                    //转换为hittenDown
                                    GotoAndPlay("hittenDown");
                                }
                            }

                            else
                            {
                                //让角色进入受击状态
                                if (hurtTime > 0f)
                                {
                                    // The hurt state starts only when hurtTime is positive, and
                                    // its timer is set to the full hurtTime for HurtToIdle to
                                    // count down.
                                    GotoAndPlay("hurt");
                                    hurtToIdleTime = hurtTime;
                                }

                                if (Random.Range(0f, 1f) <= 0.3)
                                {
                                    if (hurtSound1 != null)
                                    {
                                        AdManager.ad.PlayOneShot(hurtSound1);
                                    }
                                }
                            }

                    }

                    else if (hurtType == 2)//发射器击打的角色音效
                    {
                        // Type 2 sets a fixed 0.2 s stun and branches on hitY rather than hitZ:
                        // hurtFly1 at -10 or above, hittenDown below.
                        hurtToIdleTime = 0.2f; 
                        if (hitY >= -10)
                        {
                            if (Random.Range(0f, 1f) <= 0.3)
                            {
                                if (hurtSound2 != null)
                                {
                                    AdManager.ad.PlayOneShot(hurtSound2);
                                }
                            }

                            //转换为Fly1
                            GotoAndPlay("hurtFly1");
                        }
                        else
                        {
                            if (Random.Range(0f, 1f) <= 0.3)
                            {
                                if (hurtSound2 != null)
                                {
                                    AdManager.ad.PlayOneShot(hurtSound2);
                                }
                            }

                            //转换为hittenDown
                            GotoAndPlay("hittenDown");
                        }

                    }

                    else if (hurtType == 3)//发射器击打的角色音效
                    {
                        // Type 3 always goes to hurtFly2, which bounces once on landing unless it
                        // is a fast fall.
                        hurtToIdleTime = 0.2f;
                        if (Random.Range(0f, 1f) <= 0.3)
                        {
                            if (hurtSound2 != null)
                            {
                                AdManager.ad.PlayOneShot(hurtSound2);
                            }
                        }

                        //转换为Fly2
                        GotoAndPlay("hurtFly2");
                    }
                }

                //-----被击特效-----
                if (hitType == 1)
                {
                    if (specialHitEffects[0] != null)
                    {
                        specialHitEffects[0].gameObject.SetActive(true);
                        specialHitEffects[0].damage = damage/25;
                    }
                }
                else if (hitType == 2)
                {
                    if (specialHitEffects[1] != null)
                    {
                        specialHitEffects[1].gameObject.SetActive(true);
                        specialHitEffects[1].damage = damage/25;
                    }
                }
                else if (hitType == 3)
                {
                    if (specialHitEffects[2] != null)
                    {
                        specialHitEffects[2].gameObject.SetActive(true);
                        specialHitEffects[2].damage = damage/25;
                    }
                }
            }
        }
    }

    //控制台方法块
    //些许必要的，在Update调用的方法


    private void GetLimitPos()//获取地图限制 变量赋值
    {
        // Keeps the previous ceiling if no parent is assigned.
        if(ParentCharaCtrlCenter != null)
        {
            limitPosZ = ParentCharaCtrlCenter.limitPosZ;
        }


    }
    private void VelocityMove()//变量的连动性 修改 运动系统相关
    {
        //空中运动
        transform.localRotation=Quaternion.Euler(0, 0, 0);

        // Normally gravity pulls down. Once vz reaches -100, a small upward 10 is applied instead,
        // which slows the fall from there.
        if (vz <= -100f)
        {
            addZ = 10;
        }
        else
        {
            addZ = -gravity;
        }

        vz += addZ * Time.deltaTime;
        // Predicts next height and lands when within 5 * deltaTime of posZ_min. At deltaTime 0.02
        // that is a 0.1 margin. The landing speed is stored in vz_luodi before vz is zeroed.
        if (CharaPart.transform.localPosition.y + vz * Time.deltaTime <= 5*Time.deltaTime+posZ_min)
        {
            vz_luodi = vz;
            vz = 0;
            CharaPart.transform.localPosition = new Vector3(0, posZ_min, 0);
            isGround = true;
        }
        else if (CharaPart.transform.localPosition.y + vz * Time.deltaTime >= limitPosZ)
        {
            vz = 0;
            CharaPart.transform.localPosition = new Vector3(0, limitPosZ, 0);
            isGround = false;
        }
        else
        {
            CharaPart.transform.localPosition = new Vector3(0, CharaPart.transform.localPosition.y + vz * Time.deltaTime, 0);
            isGround = false;
        }

        //地面移动力
        if (vx * (vx + addX * Time.deltaTime) < -0.1)
        {
            vx = 0;
            addX = 0;
        }
        else if (vx > 0.1)
        {
            // Ground friction is a constant 100 up to 300 speed and proportional (-0.5vx) above
            // it. vx 400 gives addX -200.
            if (isGround == true)
            {
                if (vx <= 300f)
                {
                    addX = -100f;
                }
                else
                {
                    addX = -0.5f * vx;
                }
            }
            else
            {
                // Air drag is proportional below 200 and a constant 60 at 200 or above, so fast
                // airborne launches keep most of their speed.
                if (vx >= 200f)
                {
                    addX = -60f;
                }
                else
                {
                    addX = -0.5f * vx;
                }
            }
        }
        else if (vx < -0.1)
        {
            if (isGround == true)
            {
                if (vx >= -300f)
                {
                    addX = 100f;
                }
                else
                {
                    addX = -0.5f * vx;
                }
            }
            else
            {

                if (vx <= -200f)
                {
                    addX = 60f;
                }
                else
                {
                    addX = -0.5f * vx;
                }
            }

        }

        //地面移动力
        if (vy * (vy + addY * Time.deltaTime) < -0.1)
        {
            vy = 0;
            addY = 0;
        }
        else if (vy > 0.1)
        {
            if (isGround == true)
            {
                if (vy <= 300f)
                {
                    addY = -100f;
                }
                else
                {
                    addY = -0.5f * vy;
                }

            }
            else
            {
                if (vy >= 200f)
                {
                    addY = -60f;
                }
                else
                {
                    addY = -0.5f * vy;
                }
            }

        }
        else if (vy < -0.1)
        {
            if (isGround == true)
            {
                if (vy >= -300f)
                {
                    addY = 100f;
                }
                else
                {
                    addY = -0.5f * vy;
                }
            }
            else
            {
                if (vy <= -200f)
                {
                    addY = 60f;
                }
                else
                {
                    addY = -0.5f * vy;
                }
            }

        }

        //基础速度
        if (vx <= 1 && vx >= -1)
        {
            vx = 0;
        }
        else
        {
            vx = vx + addX * Time.deltaTime;
        }

        if (vy <= 1 && vy >= -1)
        {
            vy = 0;
        }
        else
        {
            vy = vy + addY * Time.deltaTime;
        }

        // The rigidbody is always given the final vx/vy of the frame, overriding earlier writes in
        // this Update.
        if(myRigidbody != null)
        {
            myRigidbody.velocity = new Vector2(vx, vy);
        }

        // Snapshots the position after the push. These are the values TouchFloorDetect and outside
        // teleport code read later.
        posX = transform.position.x;
        posY = transform.position.y;
        posZ = CharaPart.transform.localPosition.y;
    }
}
