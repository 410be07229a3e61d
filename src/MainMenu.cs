/*
 * Main menu controller. It shows the single-mode pages one at a time and steps through them with
 * wraparound, and it asks SceneCtrl to load the classic or training scene by name. Awake sets
 * Platform to 1, so the Platform 2 branches run only if something changes it afterwards.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public int Platform;

    public bool IsAndroidUseAB;

    public int SingleSelectModeMaxNum;
    public int SingleSelectModeNum;

    public SceneCtrl TheSceneCtrl;

    public GameObject[] SingleSelectMode;

    void Awake()
    {
        // Overrides any inspector value before Start runs.
        Platform = 1;
    }

    void Start()
    {
        
    }

    /// <summary>
    /// An i of 1 steps forward and -1 steps back, wrapping at both ends; any other value does
    /// nothing. SingleSelectModeMaxNum is the last valid index, so the array needs MaxNum+1
    /// entries. Example: with MaxNum 2, +1 from page 2 goes to page 0, and -1 from page 0 goes to
    /// page 2.
    /// </summary>
    public void AddSingleSelectPage(int i)
    {
        if (i == 1)
        {
            if (SingleSelectModeNum +1 <= SingleSelectModeMaxNum)
            {
                // The current page is hidden before the index changes, so exactly one page stays
                // active.
                SingleSelectMode[SingleSelectModeNum].SetActive(false);
                SingleSelectModeNum = SingleSelectModeNum + 1;
                SingleSelectMode[SingleSelectModeNum].SetActive(true);
            }
            else
            {
                SingleSelectMode[SingleSelectModeNum].SetActive(false);
                SingleSelectModeNum = 0;
                SingleSelectMode[SingleSelectModeNum].SetActive(true);
            }
        }
        else if (i == -1)
        {
            if (SingleSelectModeNum - 1 >= 0)
            {
                SingleSelectMode[SingleSelectModeNum].SetActive(false);
                SingleSelectModeNum = SingleSelectModeNum - 1;
                SingleSelectMode[SingleSelectModeNum].SetActive(true);
            }
            else
            {
                SingleSelectMode[SingleSelectModeNum].SetActive(false);
                SingleSelectModeNum = SingleSelectModeMaxNum;
                SingleSelectMode[SingleSelectModeNum].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does nothing without a SceneCtrl or when Platform is neither 1 nor 2.
    /// </summary>
    public void LoadClassicMode()
    {
        if(TheSceneCtrl != null)
        {
            if(Platform == 1)
            {
                TheSceneCtrl.LoadTheScene("ClassicMode");
            } else if(Platform == 2)
            {
                if (IsAndroidUseAB)
                {
                    TheSceneCtrl.LoadTheScene("ClassicMode");
                }
                else
                {
                    TheSceneCtrl.LoadTheScene("ClassicMode");
                }
            }
        } 
    }

	/// <summary>
	/// Same rules as LoadClassicMode, for the training scene.
	/// </summary>
	public void LoadTrainingMode()
	{
		if (TheSceneCtrl != null)
		{
			if (Platform == 1)
			{
				TheSceneCtrl.LoadTheScene("TrainingMode");
			}
			else if (Platform == 2)
			{
				if (IsAndroidUseAB)
				{
					TheSceneCtrl.LoadTheScene("TrainingMode");
				}
				else
				{
					TheSceneCtrl.LoadTheScene("TrainingMode");
				}
			}
		}
	}

	void FixedUpdate()
    {
        
    }
}
