/*
 * Starts a follow-up animation. When a non-protected enemy character body enters this trigger
 * within the vertical band, the owning Attacker jumps to the state named by setAttackToPlay.
 */
using UnityEngine;

public class AtmSetAttackToPlayAttacker : MonoBehaviour
{
    public Attacker ParentAttackerCtrl;

    public Transform[] tmpAttackPos;
    public string setAttackToPlay;

    //伤害检测的范围
    public float scopeUp;
    public float scopeDown;

    private bdChara OtherBdChara;

    private float otherPosY;
    private float relativeY;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdChara"))
        {
            if (other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentAttackerCtrl.team)
            {
                OtherBdChara = other.GetComponent<bdChara>();

                if (!OtherBdChara.ParentCharaCtrl.isProtect)
                {

                    otherPosY = OtherBdChara.ParentCharaCtrl.bdPos[0].position.y;
                    relativeY = tmpAttackPos[0].position.y - otherPosY;


                    // relativeY must lie between -(scopeUp + target scopeDown) and scopeDown +
                    // target scopeUp. No damage is dealt here.
                    if (relativeY >= -scopeUp - OtherBdChara.scopeDown && relativeY <= scopeDown + OtherBdChara.scopeUp)
                    {
                        ParentAttackerCtrl.GotoAndPlay(setAttackToPlay);
                    }

                }

            }

        }
    }
}
