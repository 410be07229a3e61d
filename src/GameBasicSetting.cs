/*
 * Drives a settings panel for global volume and fullscreen, keeping both in PlayerPrefs. Opening
 * the panel snapshots the saved values, and moving the scrollbar applies and saves the volume at
 * once. CloseSetting restores and re-saves the snapshot, while SureSetting only hides the panel
 * because the changes are already saved. DefaultSetting applies 0.5 volume and windowed mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameBasicSetting : MonoBehaviour
{
    public GameObject SettingInterface;

    [Header("音量控制")]
    public Scrollbar VolumeScrollBar;
    /// <summary>
    /// Volume captured when the panel opens; CloseSetting puts it back.
    /// </summary>
    public float tmpVolume;

    [Header("屏幕控制")]
    public int tmpIsFullScreen;

    void Start()
    {
        tmpVolume = LoadVolume();
        tmpIsFullScreen = LoadScreen();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void OpenSetting()
    {
        tmpVolume = LoadVolume();
        tmpIsFullScreen = LoadScreen();
        SettingInterface.SetActive(true);
    }

    public void SureSetting()
    {
        SettingInterface.SetActive(false);
    }

    public void DefaultSetting()
    {
        VolumeScrollBar.value = 0.5f;
        SetVolume(VolumeScrollBar.value);
        SetScreen(0);
    }

    public void CloseSetting()
    {
        VolumeScrollBar.value = tmpVolume;
        SetVolume(VolumeScrollBar.value);
        SetScreen(tmpIsFullScreen);

        SettingInterface.SetActive(false);
    }

    public void SetVolume(float volume)
    {
        AudioListener.volume = volume;
        SaveVolume(volume);
    }

    private void SaveVolume(float volume)
    {
        PlayerPrefs.SetFloat("GlobalVolume", volume);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Besides returning the saved volume, this pushes it into the listener and the scrollbar.
    /// </summary>
    private float LoadVolume()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("GlobalVolume", 0.5f);
        VolumeScrollBar.value = AudioListener.volume;
        return AudioListener.volume;
    }

    public void VolumeScrollBar_OnValueChanged()
    {
        SetVolume(VolumeScrollBar.value);
    }

    /// <summary>
    /// Any value of 1 or more means fullscreen. The size is always 1600x800, and the raw value is
    /// saved unchanged.
    /// </summary>
    public void SetScreen(int isFullScreen)
    {
        int width = 1600;
        int height = 800;

        //游戏设置面板里面的全屏-窗口预设选项
        Screen.SetResolution(width, height, isFullScreen >= 1);

        SaveScreen(isFullScreen);
    }

    private void SaveScreen(int isFullScreen)
    {
        PlayerPrefs.SetInt("isFullScreen", isFullScreen);
        PlayerPrefs.Save();
    }

    private int LoadScreen()
    {
        // Returns 0, meaning windowed, when nothing is saved.
        return PlayerPrefs.GetInt("isFullScreen", 0);
    }

    public void OnClick_SetFullScreen(bool isSet)
    {
        if (isSet)
        {
            SetScreen(1);
        }
        else
        {
            SetScreen(0);
        }
    }
}
