/*
 * When a trigger touches a body collider whose character is on another team and is not protected,
 * compares ground heights. If they are close enough, it sends the owning character to the
 * animation state named in setAttackToPlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;            //加载和切换场景需要 

public class AtmSetAttackToPlayChara : MonoBehaviour {
    public CharaCtrl ParentCharaCtrl;
    public Transform[] tmpAttackPos; //attack自己的中心，0代表地面即y轴，1代表空中即z轴

    public string setAttackToPlay;

    //相对位置 0代表前后的范围 1代表上下的范围
    public float scopeUp;
    public float scopeDown;

    bdChara OtherBdChara;
    private float otherPosY;
    private float relativeY;

    private void OnTriggerEnter2D(Collider2D other){
        if(other.gameObject.CompareTag("bdChara") == true){

            if(other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentCharaCtrl.team){   //不是一队
                OtherBdChara = other.GetComponent<bdChara>();
                if(OtherBdChara.ParentCharaCtrl.isProtect == false){

                    otherPosY = OtherBdChara.ParentCharaCtrl.bdPos[0].position.y;  
                    relativeY = tmpAttackPos[0].position.y - otherPosY; 


                    // relativeY is own ground y minus target ground y. The accepted band is from
                    // -(scopeUp + other.scopeDown) to scopeDown + other.scopeUp. For example, with
                    // 10/10 here and 5/5 on the target, the band is -15..15, so a difference of 20
                    // is ignored.
                    if(  relativeY >= -scopeUp - OtherBdChara.scopeDown && relativeY <= scopeDown + OtherBdChara.scopeUp){
                        ParentCharaCtrl.GotoAndPlay(setAttackToPlay);   
                    }

                }
            }

        }
    } 
    
}
