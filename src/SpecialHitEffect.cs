/*
 * Drives a hit effect on a character. Each physics step sets the animator's fade flag from whether
 * any of four hurt states still plays, and animation events can tint the sprite, damage the
 * parent, or deactivate the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;            //加载和切换场景需要 

public class SpecialHitEffect : MonoBehaviour {
    public Animator anim;
    public SpriteRenderer CharaSprite;
    public CharaCtrl ParentCharaCtrl;
    public float damage;  //特殊类型的伤害被接受1次伤害后的值

    private void FixedUpdate() {
        Fade();
    }

    public void Fade() {    //当速度和被击过程全部归零时fade

        if (ParentCharaCtrl.CheckAnimationIsPlaying("hurt") == 0 && ParentCharaCtrl.CheckAnimationIsPlaying("hurtFly1") == 0 && ParentCharaCtrl.CheckAnimationIsPlaying("hurtFly2") == 0 && ParentCharaCtrl.CheckAnimationIsPlaying("hittenDown") == 0) {
            anim.SetBool("fade", true);
        }
        else {
            anim.SetBool("fade", false);
        }


    }
    public void End() {
        gameObject.SetActive(false);
    }

    public void changeParentColorR(float a) {
        // Each tint sets one channel and resets the other three to 1, so tints do not combine.
        CharaSprite.color = new Color(a, 1, 1, 1);
    }

    public void changeParentColorG(float a) {
        CharaSprite.color = new Color(1, a, 1, 1);
    }

    public void changeParentColorB(float a) {
        CharaSprite.color = new Color(1, 1, a, 1);
    }

    public void changeParentColorA(float a) {
        CharaSprite.color = new Color(1, 1, 1, a);
    }

    public void TakeDamage() {
        ParentCharaCtrl.hp -= damage;
    }
}
