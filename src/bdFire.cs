/*
 * Links a body collider to its Fire and stores upward and downward reach values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;            //加载和切换场景需要 


public class bdFire : MonoBehaviour
{
    public Fire ParentFireCtrl;
    //相对位置 0代表前后的范围 1代表上下的范围
    public float scopeUp;
    public float scopeDown;
}
