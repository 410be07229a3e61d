/*
 * Orders a sprite's drawing by another transform's height, so sprites lower on screen are drawn in
 * front.
 */
using UnityEngine;

//这个脚本用于给角色上的那张精灵图控制层级
public class CharaSpriteLayer : MonoBehaviour
{
    public Transform baseTrans;
    private SpriteRenderer sp;
    public int order;

    private void Start()
    {
        if (this.GetComponent<SpriteRenderer>() != null)
        {
            sp = this.GetComponent<SpriteRenderer>();
        }
    }
    //设置层级
    void FixedUpdate()
    {
        if (sp != null && baseTrans != null)
        {
            // The cast drops the fraction toward zero: with order 100, y = 2.7 gives 98 and y =
            // -1.5 gives 101.
            sp.sortingOrder = order - (int)baseTrans.position.y;
        }
    }
}
