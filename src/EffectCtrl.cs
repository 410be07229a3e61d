/*
 * Lets an effect switch itself off and fire chosen camera impulses.
 */
using UnityEngine;
using Cinemachine;

public class EffectCtrl : MonoBehaviour
{
    public GameObject MainEffectPart;
    public CinemachineImpulseSource[] impulse;
    public void End()
    {
        // Switching off makes the object inactive, which is the state EffectObjectPool needs
        // before it can reuse the slot.
        this.gameObject.SetActive(false);
    }

    public void DoImpulse(int i)
    {
        // i must be within the impulse array; empty entries are skipped.
        if(impulse[i]!=null)
        {
            impulse[i].GenerateImpulse();
        }
    }
}
