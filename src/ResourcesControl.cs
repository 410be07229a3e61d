using System;
using UnityEngine;

public class ResourcesControl : MonoBehaviour
{
    private float time;
    void Awake()
    {
        // With vSync on, Unity ignores targetFrameRate on most platforms, so the refresh rate
        // decides the frame rate.
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 1;
    }

    // Start is called before the first frame update
    void Start()
    {
        time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        time = time + Time.deltaTime;
        // Unused assets are unloaded and the garbage collector is forced once per second, which
        // can cause a short hitch each time.
        if (time >= 1)
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
            time = 0;
        }
    }
}
