/*
 * Plays a kill announcement each time DefeatInfoStart is called. It shows the killer's and
 * victim's icons with team colours, a normal or revenge badge with a matching sound, and a streak
 * badge from one to six. The streak grows while the same killer scores again before the tmpCD
 * countdown, reset to CD on each kill, runs out in FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefeatInfoCtrl : MonoBehaviour
{
    public Animator myAnim;
    public AudioManager TheAudioManager;
    public Image KillCharaImg;
    public Image KillCharaTeamImg;
    public Image DeathCharaImg;
    public Image DeathCharaTeamImg;

    [Header("对应1击败到6击败")]
    public Image DefeatNumImg;
    public Image[] DefeatNumImgPool;


    [Header("0战胜1复仇")]
    public Image  DefeatStateImg;
    public Image[] DefeatStateImgPool;


    [Header("连续击败部分")]
    private CharaCtrl LastKillChara;
    /// <summary>
    /// Streak window; tmpCD holds the remaining time and DefeatNum the current streak count.
    /// </summary>
    public float CD;
    public float tmpCD;
    public int DefeatNum;
    // Start is called before the first frame update
    void Start()
    {
        tmpCD = 0;
        DefeatNum = 0;
    }

    public void GotoAndPlay(string c)
    {
        myAnim.Play(c);
    }

    /// <summary>
    /// Subtracts a fixed 0.02 per physics step regardless of Time.fixedDeltaTime. For example, CD 3
    /// lasts 150 steps, which is 3 seconds only at a 0.02 fixed step.
    /// </summary>
    void FixedUpdate()
    {
        if(tmpCD >= 0.02f)
        {
            tmpCD -= 0.02f;
        }
        else
        {
            // Once the window runs out the streak drops to 0, so the killer's next kill counts as
            // 1 even if it is the same character.
            DefeatNum = 0;
        }
    }

    public void DefeatInfoStart(CharaCtrl KillChara, CharaCtrl DeathChara)
    {
        GotoAndPlay("Start");
        tmpCD = CD;

        // LastKillChara starts null, so the first call with a null killer also takes this branch,
        // raising DefeatNum from 0 to 1.
        if(KillChara == LastKillChara)
        {
            DefeatNum++;
        }
        else
        {
            DefeatNum = 1;
        }

        LastKillChara = KillChara;

        if(KillChara != null)
        {
            KillCharaImg.sprite = KillChara.HeadIconImage.sprite;
            // Only r, g and b are copied, so the team badge is drawn fully opaque whatever the
            // source alpha.
            KillCharaTeamImg.color = new Color(KillChara.TeamSignSprite.color.r,KillChara.TeamSignSprite.color.g,KillChara.TeamSignSprite.color.b);
        }

        if(DeathChara != null)
        {
            DeathCharaImg.sprite = DeathChara.HeadIconImage.sprite;
            DeathCharaTeamImg.color = new Color(DeathChara.TeamSignSprite.color.r,DeathChara.TeamSignSprite.color.g,DeathChara.TeamSignSprite.color.b);
        }
        

        if(KillChara != null && DeathChara != null)
        {
            // When the killer's BeenDefeatedChara is the victim, this kill is a revenge and uses
            // pool index 1 and audio clip 1; otherwise index 0 and clip 0, matching the header's
            // 0/1 order.
            if(KillChara.BeenDefeatedChara == DeathChara)
            {
                DefeatStateImg.sprite = DefeatStateImgPool[1].sprite;
                if(TheAudioManager != null)
                {
                    TheAudioManager.PlayAudioClip(1);
                }
                
            }
            else
            {
                DefeatStateImg.sprite = DefeatStateImgPool[0].sprite;
                if(TheAudioManager != null)
                {
                    TheAudioManager.PlayAudioClip(0);
                }
                
            }
        }


        // A streak of n shows pool entry n-1, and anything past six keeps the sixth, e.g. a streak
        // of 8 uses index 5.
        if(DefeatNum >= 1 && DefeatNum <= 6)
        {
            DefeatNumImg.sprite = DefeatNumImgPool[DefeatNum-1].sprite;
        }
        else if(DefeatNum>6)
        {
            DefeatNumImg.sprite = DefeatNumImgPool[5].sprite;
        }
    }


    
}
