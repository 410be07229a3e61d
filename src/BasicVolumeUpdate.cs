/*
 * Every frame, sets the global listener volume from the saved "GlobalVolume" preference, or 0.5
 * when none is saved.
 */
using UnityEngine;

public class BasicVolumeUpdate : MonoBehaviour
{
    void Update()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("GlobalVolume", 0.5f);
    }
}
