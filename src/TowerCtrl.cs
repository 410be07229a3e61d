/*
 * Holds a tower's team, owning map, health and weight, and plays animator states by name through
 * GotoAndPlay; its Start and FixedUpdate do nothing.
 */
using UnityEngine;

public class TowerCtrl : MonoBehaviour
{
    [Header("BasicPart")]
    public MapCtrl ParentMapCtrl;
    public int team;

    public Animator myAnim;


    [Space]
    [Header("TowerStatisPart")]
    public float maxHp;	
	public float hp;

    public float weight;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void GotoAndPlay(string c)
    {
        myAnim.Play(c);
    }

    void FixedUpdate()
    {

    }
}
