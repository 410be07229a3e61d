/*
 * Moves a spawned attack object in a 2.5D scheme: x and y move the root transform, while height is
 * AttackerCharaPart's local y, driven by vz and gravity. Each Update integrates velocity with
 * deceleration, then faces the parts by direction1, then checks for a landing animation. Animation
 * events and AttackerFollowChara set vx, vy and vz through the Move methods. The AddAttacker
 * methods ask pools to spawn further attackers from this one's position, and a linked Fire plays
 * "fade" when its hp runs out.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;            //加载和切换场景需要 


public class Attacker : MonoBehaviour
{
    public GameObject MainAttackerPart;  //所有攻击组都有的部分
    public int team;
    public CharaCtrl ParentCharaCtrl;

    public GameObject AttackerCharaPart; //单人部件
    public GameObject AttackerGroundPart; 


    public Animator myAnim;

    public AttackerObjectPool[] attackerObjectPools; 
    public Transform[] AddAttackerPos;

    [Header("Basic Info")]
    public float weight;  //体重

    [Header("Move Part")]
    public float posX;
    public float posY;
    public float posZ;  
    public float posZ_min;  //物体逐渐移动，那么附在物体空中部件的z轴也该有限制，即最小值，min=0表示已经落地
    public float vx;
    public float vy;
    public float vz;  //物体垂直移动速度
    //必须是这三个速度变量，碰撞系统用的全是这三个变量，其他x速度必须赋值给vx，y速度赋值给vy，z速度赋值给vz

    public float addX;
    public float addY; //物体水平加速度，一般不需要设置改变，autoSpdAdd就是让物体的实际速度逐渐接近设置的速度
    public float addZ;  //关系到速度的加减
    public float gravity;   //重力

    public bool isGround;
    //物体处于地面，不包括z轴，addSpdZ随isGround变化 物体在地面z=0，在地上z>0

    public int direction; //决定x正负向
    public int directionY; //决定y正负向
    public int direction1; //实际位置正负向



    [Header("Move Part RigidBody")]
    public bool isUseRigidBodyMove;
    public Rigidbody2D myRigidbody;


    [Header("Fight Part")]
    public bool isTouchFloor;
    //落到地面执行
    private string touchFloorToPlay;
    public Transform TouchFloorPos;


    [Header("Effect")]
    public CinemachineImpulseSource[] impulse;


    [Header("Fire")]
    public Fire TheFire;


    // Start is called before the first frame update
    void Start(){
        
        if(TheFire != null){
            // Two-way link with Fire; Fire.Start sets the same pair from its side.
            TheFire.TheAttacker = this;
        }
        
    }




    public void End() //动画结束移除自身Attacker
    {

        // Deactivating rather than destroying lets AttackerObjectPool reuse the object, since the
        // pool only activates inactive attackers.
        gameObject.SetActive(false);
    }

    public void GotoAndPlay(string c) //跳转动画，可用于阶段动画如冲刺1 冲刺2
    {
        myAnim.Play(c);
        return;
    }

    public void MoveX(float x) {  //用于动画，x正方向为座位方向，x永远不能等于0
        // Mirrors x by direction1, so a positive x moves toward the facing side: direction1 -1 and
        // x 200 give vx -200.
        vx = direction1 * x;
        return;
    }

    public void MoveY(float y) {  //用于动画，y不需要根据direction1
        vy = y;
        return;
    }

    public void MoveYByDirection(float y) {  //y根据direction变化，不需要根据direction1
        vy = directionY * y;
        return;
    }

    public void MoveZ(float z) {  //用于动画，z不需要根据direction1
        vz = z;
        return;
    }

    public void MoveXYZ(float x, float y, float z){  //总的move用于动画，xyz代表vx vy vz
        vx = direction1 * x;
        vy = y;
        vz = z;
        return;
    }

    public void AbsolutelyMoveXYZ(float x, float y, float z) //用于update更稳定 不依赖FixedUpdate
    {  //xyz需直接代入vx vy vz
        vx = x;
        vy = y;
        vz = z;
        return;
    }

    public void DoImpulse(int i) {  //第i个impulse生成脉冲
        // i must be a valid index into impulse; null slots are skipped.
        if(impulse[i] != null){
            impulse[i].GenerateImpulse();
        }
        
    }

    //touchFloor
    public void SetTouchFloorToPlay(string c) {  //设置Touch到地面后的动作
        touchFloorToPlay = c;
        return;
    }


    //AddAttacker
    public void AddAttacker(int i) {  //i代表第i个object pool
        // Owner and team go to the pool first because the pool's AddAttacker copies them into the
        // attacker it activates. Height is this attacker's MainAttackerPart offset plus the
        // marker's local y, so the child starts at the parent's current height.
        attackerObjectPools[i].ParentCharaCtrl = this.ParentCharaCtrl;
        attackerObjectPools[i].team = team;
        attackerObjectPools[i].AddAttacker(attackerObjectPools[i].AttackerPos[0].position.x, attackerObjectPools[i].AttackerPos[0].position.y, (MainAttackerPart.transform.localPosition.y + attackerObjectPools[i].AttackerPos[1].localPosition.y), direction1, directionY);
    }

    public void AddAttackerBySelfAttackerPos(int i)
    {  //i代表第i个object pool
        attackerObjectPools[i].ParentCharaCtrl = this.ParentCharaCtrl;
        attackerObjectPools[i].team = team;
        attackerObjectPools[i].AddAttacker(AddAttackerPos[0].position.x, AddAttackerPos[0].position.y, (MainAttackerPart.transform.localPosition.y + AddAttackerPos[1].localPosition.y), direction1, directionY);
    }





    // Update is called once per frame
    void Update(){
        // TouchFloorDetect reads the posZ that VelocityMove refreshes in the same frame, so this
        // order matters.
        VelocityMove();
        Flip();
        TouchFloorDetect();
    }

    void TouchFloorDetect() {

        // Does nothing until SetTouchFloorToPlay stores a state, then calls GotoAndPlay every
        // frame while posZ plus TouchFloorPos's local y stays at or below zero.
        if (isTouchFloor == true && TouchFloorPos != null && posZ + TouchFloorPos.localPosition.y <= 0 && touchFloorToPlay != null) {
            GotoAndPlay(touchFloorToPlay);
        }

    }

    public void Flip() {

        // Only 1 and -1 rotate the parts; any other value keeps the last rotation.
        if (direction1 == 1) {
            if (AttackerCharaPart != null) {
                AttackerCharaPart.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            if (AttackerGroundPart != null) {
                AttackerGroundPart.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }
        else if (direction1 == -1) {
            if (AttackerCharaPart != null) {
                AttackerCharaPart.transform.rotation = Quaternion.Euler(0, 180, 0);
            }
            if (AttackerGroundPart != null) {
                AttackerGroundPart.transform.rotation = Quaternion.Euler(0, 180, 0);
            }
        }
    }

    void VelocityMove() {

        // At or below -100 the acceleration turns to +10, pushing the fall speed back up instead
        // of letting it grow; otherwise gravity pulls vz down.
        if (vz <= -100) {
            addZ = 10;
        }
        else {
            addZ = -gravity;
        }
        vz += addZ * Time.deltaTime;
        
        // Looks one step ahead with a tolerance of 5 per second. At deltaTime 0.02 and posZ_min 0,
        // any predicted height at or below 0.1 snaps to posZ_min, zeroes vz and sets isGround.
        if (AttackerCharaPart.transform.localPosition.y + vz * Time.deltaTime <= 5 * Time.deltaTime + posZ_min)  //5表示一帧5移动
        {
            vz = 0;
            AttackerCharaPart.transform.localPosition = new Vector3(0, posZ_min, 0);
            isGround = true;
        }
        else {
            AttackerCharaPart.transform.localPosition = new Vector3(0, AttackerCharaPart.transform.localPosition.y + vz * Time.deltaTime, 0);
            isGround = false;
        }


        // addX here is still last frame's value. If applying it would flip vx's sign, both are
        // zeroed so the object stops instead of reversing. For example, vx 1.5 and addX -100 at
        // deltaTime 0.02 give 1.5 × -0.5 = -0.75.
        if (vx * (vx + addX * Time.deltaTime) < -0.1f) {
            vx = 0;
            addX = 0;
        }
        else if(vx > 0.1f){
            if (isGround) {
                // On the ground a fixed 100 applies up to speed 300, and above that half the speed
                // (vx 600 gives addX -300). In the air the fixed 60 applies from 200 upward, and
                // half the speed below it.
                if (vx <= 300) {  //300代表单秒内移动300像素，min值0.3秒停下来，max值平滑运动
                    addX = -100f;
                }
                else {
                    addX = -0.5f * vx;
                }
            }
            else {
                if(vx >= 200){
                    addX = -60;
                }
                else {
                    addX = -0.5f * vx;
                }
            }
        }
        else if(vx < -0.1f){
            if (isGround) {
                // -0.5f * vx is positive here, so it still opposes the motion.
                if (vx >= -300) {
                    addX = 100f;
                }
                else{
                    addX = -0.5f * vx;
                }
            }
            else {
                if (vx <= -200) {
                    addX = 60;
                }
                else {
                    addX = -0.5f * vx;
                }
            }

        }







        // Same sign-flip guard and deceleration rules as for vx.
        if (vy * (vy + addY * Time.deltaTime) < -0.1f)
        {
            vy = 0;
            addY = 0;
        }
        else if (vy > 0.1f)
        {
            if (isGround)
            {
                if (vy <= 300)
                {  //300代表单秒内移动300像素，min值0.3秒停下来，max值平滑运动
                    addY = -100f;
                }
                else
                {
                    addY = -0.5f * vy;
                }
            }
            else
            {
                if (vy >= 200)
                {
                    addY = -60;
                }
                else
                {
                    addY = -0.5f * vy;
                }
            }
        }
        else if (vy < -0.1f)
        {
            if (isGround)
            {
                if (vy >= -300)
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
                if (vy <= -200)
                {
                    addY = 60;
                }
                else
                {
                    addY = -0.5f * vy;
                }
            }

        }



        // Speeds within ±1 snap to zero; only otherwise is the deceleration added.
        if (vx <= 1 && vx >= -1){
            vx = 0;
        }
        else {
            vx += addX * Time.deltaTime;
        }

        if (vy <= 1 && vy >= -1) {
            vy = 0;
        }
        else {
            vy += addY * Time.deltaTime;
        }



        // posX and posY are read before this frame's horizontal move, so they lag one step; posZ
        // already includes this frame's vertical move.
        posX = transform.position.x;
        posY = transform.position.y;
        posZ = AttackerCharaPart.transform.localPosition.y;



        // With a Rigidbody2D, physics moves the object from its velocity. Otherwise the local
        // position steps by v × deltaTime with z forced to 0.
        if (isUseRigidBodyMove == true && myRigidbody != null){
            myRigidbody.velocity = new Vector2(vx, vy);
        }
        else{
            transform.localPosition = new Vector3(transform.localPosition.x + vx * Time.deltaTime, transform.localPosition.y + vy * Time.deltaTime, 0);
        }

    }

}
