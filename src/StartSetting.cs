using UnityEngine;

public class StartSetting : MonoBehaviour
{ 
    // Start is called before the first frame update
    void Start()
    {
        int tmpFullScreen = LoadScreen();

        SetScreen(tmpFullScreen);
    }

    public void SetScreen(int isFullScreen)
    {
        int width = 1600;
        int height = 800;

        // Any value of 1 or more counts as fullscreen, and the raw value is saved unchanged.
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
        // The default is 0, which means the first run opens windowed.
        return PlayerPrefs.GetInt("isFullScreen", 0);
    }
}
