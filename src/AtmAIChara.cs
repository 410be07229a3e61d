/*
 * Lets a computer-controlled character press an attack button. Each physics step, FixedUpdate
 * rolls a number that OnTriggerStay2D compares against a threshold set by comLevel. If the roll
 * passes and an enemy inside this trigger is within the vertical band, the input flag named by
 * skill is set on the shared CharaCtrlCenter. Leaving the band or the trigger calls StopAttack for
 * that skill. Everything is skipped unless playMode is 3.
 */
using UnityEngine;

public class AtmAIChara : MonoBehaviour
{
    public CharaCtrl ParentCharaCtrl;
    public Transform[] tmpAttackPos;
    /// <summary>
    /// Expected values are J, L, U, I, H, O or P. Any other string sets no input, though StopAttack
    /// still receives it.
    /// </summary>
    public string skill;

    private bdChara OtherBdChara;
    //伤害检测的范围
    public float scopeUp;
    public float scopeDown;

    private float otherPosY;
    private float relativeY;

    private int randomNum;
    /// <summary>
    /// Keeps its previous value when comLevel is outside 1 to 4.
    /// </summary>
    private int comRange;



    void FixedUpdate()
    {
        if (ParentCharaCtrl.ParentCharaCtrlCenter.playMode == 3)
        {
            if (ParentCharaCtrl.ParentCharaCtrlCenter.comLevel == 1)
            {
                // With randomNum drawn from 1 to 99, level 1 passes only on a 1 (about 1 in 99),
                // level 2 on 1 to 5, and level 3 on 1 to 20.
                comRange = 1;
            }
            else if (ParentCharaCtrl.ParentCharaCtrlCenter.comLevel == 2)
            {
                comRange = 5;
            }
            else if (ParentCharaCtrl.ParentCharaCtrlCenter.comLevel == 3)
            {
                comRange = 20;
            }
            else if (ParentCharaCtrl.ParentCharaCtrlCenter.comLevel == 4)
            {
                comRange = 95;
            }
            // The integer overload excludes the maximum, so randomNum is 1..99; with comRange 95,
            // about 95 of 99 steps pass.
            randomNum = Random.Range(1, 100);
        }
    }

    void StopAttack()
    {
        ParentCharaCtrl.ParentCharaCtrlCenter.StopAttack(skill);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (ParentCharaCtrl.ParentCharaCtrlCenter.playMode == 3)
        {
            if (other.gameObject.CompareTag("bdChara"))
            {
                // A failed roll neither sets the input nor calls StopAttack.
                if (randomNum <= comRange)
                {

                    if (other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentCharaCtrl.team)
                    {
                        OtherBdChara = other.GetComponent<bdChara>();

                        otherPosY = OtherBdChara.ParentCharaCtrl.bdPos[0].position.y;
                        // Positive when this attack point is higher in world y than the enemy's
                        // body point.
                        relativeY = tmpAttackPos[0].position.y - otherPosY;

                        // The enemy passes when relativeY lies between -(scopeUp + enemy
                        // scopeDown) and scopeDown + enemy scopeUp. For example, scopeUp 1,
                        // scopeDown 0.5 and enemy scopes of 0.5 each give the band -1.5 to 1.0.
                        if (relativeY >= -scopeUp - OtherBdChara.scopeDown && relativeY <= scopeDown + OtherBdChara.scopeUp)
                        {
                            if (skill == "J")
                            {
                                ParentCharaCtrl.ParentCharaCtrlCenter.inputJ = true;
                            }
                            if (skill == "L")
                            {
                                ParentCharaCtrl.ParentCharaCtrlCenter.inputL = true;
                            }
                            if (skill == "U")
                            {
                                ParentCharaCtrl.ParentCharaCtrlCenter.inputU = true;
                            }
                            if (skill == "I")
                            {
                                ParentCharaCtrl.ParentCharaCtrlCenter.inputI = true;
                            }
                            if (skill == "H")
                            {
                                ParentCharaCtrl.ParentCharaCtrlCenter.inputH = true;
                            }
                            if (skill == "O")
                            {
                                ParentCharaCtrl.ParentCharaCtrlCenter.inputO = true;
                            }
                            if (skill == "P")
                            {
                                ParentCharaCtrl.ParentCharaCtrlCenter.inputP = true;
                            }
                        }
                        else
                        {
                            // Moving out of the band while still overlapping releases the attack
                            // through the center.
                            StopAttack();
                        }
                    }
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (ParentCharaCtrl.ParentCharaCtrlCenter.playMode == 3)
        {
            if (other.gameObject.CompareTag("bdChara"))
            {
                if (other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentCharaCtrl.team)
                {

                    // Exit is not gated by the roll, so an enemy leaving stops the attack whatever
                    // randomNum is.
                    StopAttack();
                }
            }
        }
    }
}
