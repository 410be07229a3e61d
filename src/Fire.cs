/*
 * Gives an attack object hit points. Once TakeDamage brings hp to zero or below, FixedUpdate plays
 * the attacker's "fade" state once, and team is kept in step with the Attacker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;            //加载和切换场景需要 

using UnityEngine.Events; //角色动画事件

public class Fire : MonoBehaviour
{
    public Attacker TheAttacker;
    public int team;

    public float maxHp;
    public float hp;
    public GameObject FirePart;
    public Transform[] bdPos;  //0是地面位置 1是fire当前位置，2之后随意

    public bool isFade;

    // Start is called before the first frame update
    void Start()
    {
        if(TheAttacker != null){
            TheAttacker.TheFire = this;
        }
        BasicInfoStart();
    }

    public void BasicInfoStart(){
        // Reset used on pooled reuse, since AttackerObjectPool calls this on reactivation; needs
        // TheAttacker set.
        hp = maxHp;
        isFade = false;
        team = TheAttacker.team;
    }



    public void TakeDamage(float a)
    {
        hp -= a;
    }


    void FixedUpdate(){
        team = TheAttacker.team;
        Fade();
    }

    public void Fade()
    {
        if (isFade == false && hp <= 0)
        {
            TheAttacker.GotoAndPlay("fade");
            isFade = true;
        }
    }
}
