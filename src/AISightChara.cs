/*
 * Feeds an AI controller its current opponent. While an enemy character's body collider overlaps
 * this sight trigger, the enemy's position and its hurt and protect flags are copied into the
 * shared CharaCtrlCenter. Leaving the trigger clears only the found flag.
 */
using UnityEngine;

public class AISightChara : MonoBehaviour
{
    public CharaCtrl ParentCharaCtrl;
    public CharaCtrlCenter ParentCharaCtrlCenter;
    private bdChara OtherBdChara;

    //伤害检测的范围
    public float scopeUp;
    public float scopeDown;

    private float otherPosX;
    private float otherPosY;
    private float otherPosZ;

    void Start()
    {
        // Start caches the center from ParentCharaCtrl, so ParentCharaCtrl must be assigned before
        // this runs.
        ParentCharaCtrlCenter = ParentCharaCtrl.ParentCharaCtrlCenter;
    }


    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdChara"))
        {
            if (other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentCharaCtrl.team)
            {
                OtherBdChara = other.GetComponent<bdChara>();

                otherPosX = OtherBdChara.ParentCharaCtrl.bdPos[0].position.x;
                otherPosY = OtherBdChara.ParentCharaCtrl.bdPos[0].position.y;
                // The third coordinate adds two local y offsets, from bdPos[1] and from CharaPart,
                // rather than reading a world position.
                otherPosZ = OtherBdChara.ParentCharaCtrl.bdPos[1].localPosition.y + OtherBdChara.ParentCharaCtrl.CharaPart.transform.localPosition.y;
                ParentCharaCtrlCenter.isTargetCharaPos = true;
                // Every overlapping enemy writes into the same three slots, so with several
                // enemies the last one reported in a physics step wins.
                ParentCharaCtrlCenter.TargetCharaPos[0] = otherPosX;
                ParentCharaCtrlCenter.TargetCharaPos[1] = otherPosY;
                ParentCharaCtrlCenter.TargetCharaPos[2] = otherPosZ;


                ParentCharaCtrlCenter.targetCharaCtrl_isBeenHurt = OtherBdChara.ParentCharaCtrl.isBeenHurt;
                ParentCharaCtrlCenter.targetCharaCtrl_isProtect = OtherBdChara.ParentCharaCtrl.isProtect;

            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdChara"))
        {
            if (other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentCharaCtrl.team)
            {

                // TargetCharaPos keeps the last values it was given; only the flag says whether
                // they are current.
                ParentCharaCtrlCenter.isTargetCharaPos = false;

            }
        }
    }
}
