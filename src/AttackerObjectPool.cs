using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;            //加载和切换场景需要 


public class AttackerObjectPool : MonoBehaviour
{
    public Attacker[] attackers;
    public Transform[] AttackerPos; //attacker自己的中心，0代表地面即y轴，1代表空中即z轴
    public int attackersNum;
    int poolIndex;


    public CharaCtrl ParentCharaCtrl;
    public int team;
    public int direction1;
    public int directionY;

    // Start is called before the first frame update
    void Start()
    {
        poolIndex = 0;
    }

    /// <summary>
    /// Uses the pool slot at poolIndex only if that attacker is inactive; a busy slot is skipped for
    /// this call without moving to the next.
    /// </summary>
    public void AddAttacker(float x, float y, float z, int dire1, int direY)
    {  //x和y是AttackerPos[0]的xy值，z是MainAttackerPart.transform.localPosition.y，dire是朝向

        if (attackers[poolIndex] != null && attackers[poolIndex].gameObject.activeSelf == false)
        {


            direction1 = dire1;
            attackers[poolIndex].direction1 = direction1;

            directionY = direY;
            attackers[poolIndex].directionY = directionY;

            attackers[poolIndex].team = team;
            attackers[poolIndex].ParentCharaCtrl = ParentCharaCtrl;

            if (direction1 == 1)
            {
                attackers[poolIndex].transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (direction1 == -1)
            {
                attackers[poolIndex].transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            // Rotation is set before activation so the first frame shows the correct facing.
            attackers[poolIndex].transform.position = new Vector3(x, y, 0); //如果想只改变x和y而不改变z,使用传入z本身数值
            attackers[poolIndex].MainAttackerPart.transform.localPosition = new Vector3(0, z, 0);
            attackers[poolIndex].gameObject.SetActive(true);

            // Refills the fire's health on reuse, since a pooled fire keeps the hp it had when it
            // faded.
            if (attackers[poolIndex].TheFire != null)
            {
                attackers[poolIndex].TheFire.BasicInfoStart();
            }

            poolIndex++;

        }

        // poolIndex returns to 0 once it reaches attackersNum, the number of pooled attackers.
        if (poolIndex >= attackersNum)
        {
            poolIndex = 0;
        }


    }
}
