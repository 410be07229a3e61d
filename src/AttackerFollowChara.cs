/*
 * Each frame steers an Attacker toward a point offset from a target character: ground x and y come
 * from bdPos[0], and height from bdPos[1] plus CharaPart's local y. With isAttached, the attacker
 * is placed there directly. Otherwise per-axis speeds go to Attacker.AbsolutelyMoveXYZ, which
 * Attacker's own velocity update then integrates. Facing can be copied from the target.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;            //加载和切换场景需要 


public class AttackerFollowChara : MonoBehaviour
{
    public Attacker TheAttacker;
    public CharaCtrl TargetCharaCtrl;
    public bool isFollow;

    [Header("set is always attached to chara")]
    public bool isAttached;


    [Header("Xoffset")]
    public bool IsFlipX;
    /// <summary>
    /// An int factor: 1 mirrors FollowOffsetX with the target's direction1, and 0 removes the
    /// offset.
    /// </summary>
    public int IsFollowXWithFlip;
    public float FollowOffsetX;

    [Header("Yoffset")]
    public bool IsFlipY;
    public int IsFollowYWithFlip;
    public float FollowOffsetY;

    [Header("Zoffset")]
    public float FollowOffsetZ;


    [Header("set follow speed")]
    public float FollowSpeedX;
    public float FollowSpeedY;
    public float FollowSpeedZ;
    float trueFollowSpeedX;
    float trueFollowSpeedY;
    float trueFollowSpeedZ;

    //chara part
    [Header("positions")]
    public float otherPosX;
    public float otherPosY;
    public float otherPosZ;

    //attacker part

    public float relativeX;
    public float relativeY;
    public float relativeZ;




    // Start is called before the first frame update
    void Start()
    {
    }



    // Update is called once per frame
    void Update()
    {
        FollowTargetChara();
    }



    public void FollowTargetChara() {

        if (TheAttacker != null && TargetCharaCtrl != null && isFollow) {

            //chara part 
            otherPosX = TargetCharaCtrl.bdPos[0].position.x;
            otherPosY = TargetCharaCtrl.bdPos[0].position.y;
            otherPosZ = TargetCharaCtrl.bdPos[1].localPosition.y + TargetCharaCtrl.CharaPart.transform.localPosition.y;


            //flip处理
            if (IsFlipX) {
                TheAttacker.direction1 = TargetCharaCtrl.direction1;
            }

            if (IsFlipY) {
                TheAttacker.directionY = TargetCharaCtrl.directionY;
            }


            //如果要吸附在周围
            if (isAttached == true)
            {
                // Writes x and y to the root and height to AttackerCharaPart, keeps the root's z,
                // and returns before any velocity is set.
                TheAttacker.transform.position = new Vector3(otherPosX + IsFollowXWithFlip * TargetCharaCtrl.direction1 * FollowOffsetX, otherPosY + IsFollowYWithFlip * TargetCharaCtrl.directionY * FollowOffsetY, TheAttacker.transform.position.z);
                TheAttacker.AttackerCharaPart.transform.localPosition = new Vector3(TheAttacker.AttackerCharaPart.transform.localPosition.x, otherPosZ + FollowOffsetZ, TheAttacker.AttackerCharaPart.transform.localPosition.z);

                return;
            }



            //attacker part

            relativeX = otherPosX + IsFollowXWithFlip * TargetCharaCtrl.direction1 * FollowOffsetX - TheAttacker.transform.position.x;
            relativeY = otherPosY + IsFollowYWithFlip * TargetCharaCtrl.directionY * FollowOffsetY - TheAttacker.transform.position.y;
            relativeZ = otherPosZ + FollowOffsetZ - TheAttacker.AttackerCharaPart.transform.localPosition.y;


            //FollowSpeed部分通过讨论决定速度 如果速度大于距离则直接瞬移，小于距离则保持匀速
            if (FollowSpeedX <= 0){
                trueFollowSpeedX = TheAttacker.vx;
            }
            else {
                if (FollowSpeedX * Time.deltaTime >= Mathf.Abs(relativeX)) {
                    trueFollowSpeedX = relativeX * 40;
                }
                else {
                    trueFollowSpeedX = FollowSpeedX * (relativeX / Mathf.Abs(relativeX));
                }
            }

            if (FollowSpeedY <= 0) {
                trueFollowSpeedY = TheAttacker.vy;
            }
            else {
                if (FollowSpeedY * Time.deltaTime >= Mathf.Abs(relativeY)) {
                    trueFollowSpeedY = relativeY * 40;
                }
                else {
                    trueFollowSpeedY = FollowSpeedY * (relativeY / Mathf.Abs(relativeY));
                }
            }

            if (FollowSpeedZ <= 0) {
                trueFollowSpeedZ = TheAttacker.vz;
            }
            else {
                if (FollowSpeedZ * Time.deltaTime >= Mathf.Abs(relativeZ)) {
                    trueFollowSpeedZ = relativeZ * 40;
                }
                else {
                    trueFollowSpeedZ = FollowSpeedZ * (relativeZ / Mathf.Abs(relativeZ));
                }
            }





            // These are already signed speeds, so no direction1 mirroring is applied.
            TheAttacker.AbsolutelyMoveXYZ(trueFollowSpeedX, trueFollowSpeedY, trueFollowSpeedZ);
        }


    }



    
}
