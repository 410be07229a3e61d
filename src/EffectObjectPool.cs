/*
 * Places pooled effects one slot at a time through a wrapping cursor. An effect is reused only
 * after it has been deactivated, for example by EffectCtrl.End.
 */
using UnityEngine;

public class EffectObjectPool : MonoBehaviour
{
    /// <summary>
    /// Slots are used in order by the poolIndex cursor. The cursor only advances when the slot it
    /// points at is inactive.
    /// </summary>
    public EffectCtrl[] effects;
    public Transform[] EffectPos;
    /// <summary>
    /// Sets where the cursor wraps; slots at or after this count are never used.
    /// </summary>
    public int effectsNum;//对象池的数量

    private int poolIndex;
    private void Start()
    {
        poolIndex = 0;
    }
    public void AddEffect(float x, float y, float z, int direction1)
    {
        // If the slot at the cursor is still active or empty, the call places nothing, and the
        // cursor stays on that slot for the next call.
        if (effects[poolIndex] != null && !effects[poolIndex].gameObject.activeSelf)
        {
            // Direction 1 faces the default way, and -1 turns 180 degrees about Y to mirror the
            // effect; any other value keeps the rotation from the slot's last use.
            if (direction1 == 1)
            {
                effects[poolIndex].transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (direction1 == -1)
            {
                effects[poolIndex].transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            // z does not set depth: the root is placed at z 0, and z becomes a vertical offset of
            // MainEffectPart inside it.
            effects[poolIndex].transform.position = new Vector3(x, y, 0);
            effects[poolIndex].MainEffectPart.transform.localPosition = new Vector3(0, z, 0);
            effects[poolIndex].gameObject.SetActive(true);
            poolIndex++;
        }


        // The reset happens when poolIndex reaches effectsNum. With effectsNum 3, the slots 0 to 2
        // are used before poolIndex returns to 0.
        if (poolIndex >= effectsNum)
        {
            poolIndex = 0;
        }
    }
    public void AddEffectRandomRotate(float x, float y, float z, int direction1)
    {
        if (effects[poolIndex] != null)
        {
            if (effects[poolIndex].MainEffectPart != null)
            {
                // The random spin of 0 to 360 degrees is applied before the active check, so it
                // also turns an effect still playing in this slot.
                effects[poolIndex].MainEffectPart.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
            }


            // From here on, placement and cursor movement match AddEffect.
            if (!effects[poolIndex].gameObject.activeSelf)
            {


                if (direction1 == 1)
                {
                    effects[poolIndex].transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (direction1 == -1)
                {
                    effects[poolIndex].transform.rotation = Quaternion.Euler(0, 180, 0);
                }

                effects[poolIndex].transform.position = new Vector3(x, y, 0);
                effects[poolIndex].MainEffectPart.transform.localPosition = new Vector3(0, z, 0);
                effects[poolIndex].gameObject.SetActive(true);
                poolIndex++;
            }
        }


        if (poolIndex >= effectsNum)
        {
            poolIndex = 0;
        }
    }
}
