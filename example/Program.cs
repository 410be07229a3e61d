using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the scenes, loads "Main" and plays a short scripted session through the
/// stand-in's frame loop, pressing keys and making the calls the UI's buttons would make.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Console.WriteLine("Saved settings: volume " + PlayerPrefs.GetFloat("GlobalVolume", 0.5f) + ", full screen " + PlayerPrefs.GetInt("isFullScreen", 0));
        SceneManager.LoadScene("Main");
        Engine.Run(0.5f);
        Console.WriteLine("Scene " + SceneManager.activeScene + ": screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " windowed") + ", volume " + AudioListener.volume);
        Console.WriteLine("Menu music: " + Scenes.Music.ad.clip.name + (Scenes.Music.ad.isPlaying ? ", playing" : ", silent"));

        for (int i = 0; i < 4; i++)
        {
            Scenes.Menu.AddSingleSelectPage(1);
            Console.WriteLine("Next mode page: " + ShownPage());
        }
        Scenes.Menu.AddSingleSelectPage(-1);
        Console.WriteLine("Previous mode page: " + ShownPage());

        GameBasicSetting settings = Scenes.Settings;
        settings.OpenSetting();
        settings.VolumeScrollBar.value = 0.8f;
        settings.VolumeScrollBar_OnValueChanged();
        settings.OnClick_SetFullScreen(true);
        Engine.Frame();
        Console.WriteLine("Settings: volume 0.8 and full screen -> listener " + AudioListener.volume + ", screen full " + Screen.fullScreen + ", saved " + PlayerPrefs.GetFloat("GlobalVolume", 0) + "/" + PlayerPrefs.GetInt("isFullScreen", 0));
        settings.CloseSetting();
        Engine.Frame();
        Console.WriteLine("Close restores: volume " + AudioListener.volume + ", full screen " + Screen.fullScreen);
        settings.OpenSetting();
        settings.DefaultSetting();
        settings.SureSetting();
        Console.WriteLine("Defaults kept: volume " + AudioListener.volume + ", full screen " + Screen.fullScreen);

        Screen.SetResolution(2000, 800, false);
        Engine.Run(0.5f);
        Console.WriteLine("Window dragged to 2000x800; half a second later: " + Screen.width + "x" + Screen.height);
        Engine.Run(0.6f);
        Console.WriteLine("A second later: " + Screen.width + "x" + Screen.height);
        Console.WriteLine("Clean-up: frame rate " + Application.targetFrameRate + ", vSync " + QualitySettings.vSyncCount + ", asset unloads so far " + Resources.unloadCalls);

        Scenes.Menu.LoadClassicMode();
        SceneCtrl loader = Scenes.Loader;
        while (SceneManager.activeScene == "Main")
        {
            Engine.Frame();
            Console.WriteLine("Loading ClassicMode: screen " + (loader.LoadingScreen.activeSelf ? "shown" : "hidden") + ", bar " + loader.LoadingSlider.fillAmount);
        }
        Engine.Frame();
        Console.WriteLine("Scene " + SceneManager.activeScene + "; menu music " + Scenes.Music.ad.clip.name + (Scenes.Music.ad.isPlaying ? " still playing" : " stopped"));
        Match.Play();
        Console.WriteLine(Engine.Errors.Count == 0 ? "Session ended without script errors." : Engine.Errors.Count + " script errors.");
    }

    static string ShownPage()
    {
        string shown = "";
        foreach (GameObject page in Scenes.Menu.SingleSelectMode)
        {
            shown += page.activeSelf ? page.name + " " : "";
        }
        return shown.Trim();
    }
}
