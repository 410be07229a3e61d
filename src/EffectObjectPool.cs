using UnityEngine;

public class EffectObjectPool : MonoBehaviour
{
    /// <summary>
    /// Slots are used in order by the tmp cursor. The cursor only advances when the slot it points
    /// at is inactive.
    /// </summary>
    public EffectCtrl[] effects;
    public Transform[] EffectPos;
    public int effectsNum;//对象池的数量

    private int tmp;
    private void Start()
    {
        tmp = 0;
    }
    /// <summary>
    /// If the current slot is still active, the call is dropped and the cursor stays put. A
    /// direction other than 1 or -1 keeps the slot's last rotation.
    /// </summary>
    public void AddEffect(float x, float y, float z, int direction1)
    {
        if (effects[tmp] != null && !effects[tmp].gameObject.activeSelf)
        {
            if (direction1 == 1)
            {
                effects[tmp].transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (direction1 == -1)
            {
                effects[tmp].transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            // The world z is always set to 0. The z argument instead lifts the main part locally,
            // so height does not change depth.
            effects[tmp].transform.position = new Vector3(x, y, 0);
            effects[tmp].MainEffectPart.transform.localPosition = new Vector3(0, z, 0);
            effects[tmp].gameObject.SetActive(true);
            tmp++;
        }


        // The reset happens when tmp reaches effectsNum. With effectsNum 3, the slots 0 to 2 are
        // used before tmp returns to 0.
        if (tmp >= effectsNum)
        {
            tmp = 0;
        }
    }
    public void AddEffectRandomRotate(float x, float y, float z, int direction1)
    {
        if (effects[tmp] != null)
        {
            if (effects[tmp].MainEffectPart != null)
            {
                // This random spin is applied before the active check, so it also runs when the
                // slot is busy.
                effects[tmp].MainEffectPart.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
            }


            if (!effects[tmp].gameObject.activeSelf)
            {


                if (direction1 == 1)
                {
                    effects[tmp].transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (direction1 == -1)
                {
                    effects[tmp].transform.rotation = Quaternion.Euler(0, 180, 0);
                }

                effects[tmp].transform.position = new Vector3(x, y, 0);
                effects[tmp].GetComponent<EffectCtrl>().MainEffectPart.transform.localPosition = new Vector3(0, z, 0);
                effects[tmp].gameObject.SetActive(true);
                tmp++;
            }
        }


        if (tmp >= effectsNum)
        {
            tmp = 0;
        }
    }
}
