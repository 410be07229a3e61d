/*
 * Survives scene loads, starts a random track from Bgms, and on each physics step pauses or
 * resumes the source according to isPause.
 */
using UnityEngine;

public class MainBgmCtrl : MonoBehaviour
{
    public AudioSource ad;

    public bool isPause;

    public AudioClip[] Bgms;
    public int BgmNum;

    private int tmpNum;


    void Start()
    {
        DontDestroyOnLoad(this.gameObject);

        // The integer Range excludes its upper bound, so the index runs from 0 to BgmNum-1; BgmNum
        // must not exceed the length of Bgms.
        tmpNum = UnityEngine.Random.Range(0, BgmNum);

        ad.clip = Bgms[tmpNum];
        ad.Play();
    }

    private void FixedUpdate()
    {
        if (isPause == false)
        {
            if (ad.isActiveAndEnabled)
            {
                ad.UnPause();
            }
            else
            {
                ad.Play();
            }
        }
        else
        {
            ad.Pause();
        }
    }
}
