/*
 * Xunit facts on the main menu and the services it starts: the wrapping mode pages, SceneCtrl's
 * loading screen and quit, the settings panel with its PlayerPrefs keys, saved settings applied at
 * start, the window kept at 2:1, menu music that outlives scene loads, and periodic unloading of
 * resources and bundles. Each test loads the Main scene and drives these objects directly or with
 * Engine.Run and Engine.Frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests : Play
{
    static string Shown()
    {
        // Joins the names of the active mode pages, so two pages showing at once would read as two
        // names.
        return string.Join(" ", Scenes.Menu.SingleSelectMode.Where(p => p.activeSelf).Select(p => p.name));
    }

    [Fact]
    public void M1_ModePagesShowOneAndWrapBothWays()
    {
        Load("Main");
        List<string> seen = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            Scenes.Menu.AddSingleSelectPage(1);
            seen.Add(Shown());
        }
        // Three steps forward from the first page pass through the other two and return to
        // ClassicPage, so there are three pages and the last wraps to the first.
        Assert.Equal(new[] { "TrainingPage", "AboutPage", "ClassicPage" }, seen);
        Scenes.Menu.AddSingleSelectPage(-1);
        // One step back from ClassicPage wraps to the last page.
        Assert.Equal("AboutPage", Shown());
    }

    [Fact]
    public void M2_ModeButtonShowsLoadingBarThenLoadsTheScene()
    {
        Load("Main");
        int builds = 0;
        // The registered builder counts how often the ClassicMode scene is built, so a double load
        // would show.
        SceneManager.Register("ClassicMode", () => { builds++; Scenes.BuildMatch(1); });
        SceneCtrl loader = Scenes.Loader;
        Scenes.Menu.LoadClassicMode();
        List<float> bar = new List<float>();
        while (SceneManager.activeScene == "Main")
        {
            Assert.True(loader.LoadingScreen.activeSelf);
            bar.Add(loader.LoadingSlider.fillAmount);
            Engine.Frame();
        }
        // One bar value is read per frame while Main is still active: two frames at 0, then 0.3
        // and 0.6, and it reads 1 once the scene has switched.
        Assert.Equal(new[] { 0f, 0f, 0.3f, 0.6f }, bar);
        Assert.Equal(1f, loader.LoadingSlider.fillAmount);
        Assert.Equal("ClassicMode", SceneManager.activeScene);
        Engine.Run(0.1f);
        Assert.Equal(1, builds);
        // The switch also triggers one unload of resources and one of asset bundles.
        Assert.Equal(1, Resources.unloadCalls);
        Assert.Equal(1, AssetBundle.unloadCalls);
    }

    [Fact]
    public void M3_ExitGameEndsTheRun()
    {
        Load("Main");
        float before = Time.time;
        Scenes.Loader.ExitGame();
        Engine.Run(1);
        Assert.True(Engine.IsQuitting);
        // Time.time stays where it was, so the Engine.Run(1) call advanced no time after ExitGame.
        Assert.Equal(before, Time.time);
    }

    [Fact]
    public void M4_SettingsPanelAppliesSavesAndRestores()
    {
        Load("Main");
        GameBasicSetting settings = Scenes.Settings;
        settings.OpenSetting();
        Assert.True(settings.SettingInterface.activeSelf);
        settings.VolumeScrollBar.value = 0.8f;
        settings.VolumeScrollBar_OnValueChanged();
        settings.OnClick_SetFullScreen(true);
        Engine.Frame();
        // Volume and fullscreen take effect and are saved under GlobalVolume and isFullScreen as
        // soon as they change.
        Assert.Equal(0.8f, AudioListener.volume);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("GlobalVolume", 0));
        Assert.True(Screen.fullScreen);
        Assert.Equal(1, PlayerPrefs.GetInt("isFullScreen", 0));

        settings.CloseSetting();
        Engine.Frame();
        Assert.False(settings.SettingInterface.activeSelf);
        // CloseSetting reverts both settings to the values from before opening (0.5, windowed) and
        // saves those.
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("GlobalVolume", 0));
        Assert.False(Screen.fullScreen);
        Assert.Equal(0, PlayerPrefs.GetInt("isFullScreen", 1));

        settings.OpenSetting();
        settings.OnClick_SetFullScreen(true);
        settings.VolumeScrollBar.value = 0.2f;
        settings.VolumeScrollBar_OnValueChanged();
        settings.DefaultSetting();
        // DefaultSetting sets volume 0.5 and windowed, and SureSetting keeps them and closes the
        // panel.
        settings.SureSetting();
        Assert.False(settings.SettingInterface.activeSelf);
        Assert.Equal(0.5f, settings.VolumeScrollBar.value);
        Assert.Equal(0, PlayerPrefs.GetInt("isFullScreen", 1));
    }

    [Fact]
    public void M5_SettingsSavedByAnEarlierRunApplyAtStart()
    {
        PlayerPrefs.SetInt("isFullScreen", 1);
        PlayerPrefs.SetFloat("GlobalVolume", 0.3f);
        PlayerPrefs.Save();
        // PlayerPrefs saved before Engine.Reset are still read after it, and the scenes must be
        // registered again.
        Engine.Reset();
        Scenes.Register();
        Load("Main");
        // A saved fullscreen setting starts the game at 1600x800 fullscreen.
        Assert.Equal((1600, 800, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, Scenes.Settings.VolumeScrollBar.value);
    }

    [Fact]
    public void M6_WindowOffTwoToOneIsResizedAfterASecond()
    {
        Load("Main");
        Screen.SetResolution(2000, 800, false);
        Engine.Run(0.9f);
        Assert.Equal(2000, Screen.width);
        Engine.Run(0.2f);
        // 2000x800 is wider than 2:1 and stays for 0.9 s. By 1.1 s the width is cut to twice the
        // height, 1600.
        Assert.Equal((1600, 800), (Screen.width, Screen.height));

        Screen.SetResolution(1000, 800, false);
        Engine.Run(1.1f);
        // 1000x800 is too tall, so the height is cut to half the width, 500.
        Assert.Equal((1000, 500), (Screen.width, Screen.height));
    }

    [Fact]
    public void M7_MenuMusicPlaysOnAcrossScenesAndPauses()
    {
        Load("Main");
        MainBgmCtrl music = Scenes.Music;
        // The first clip comes from the first BgmNum entries of Bgms.
        Assert.Contains(music.ad.clip, music.Bgms.Take(music.BgmNum));
        Assert.True(music.ad.isPlaying);
        Load("TrainingMode");
        Assert.Equal("TrainingMode", SceneManager.activeScene);
        // After the scene change, the object tagged MainBgm is still this music object.
        Assert.Same(music.gameObject, GameObject.FindGameObjectWithTag("MainBgm"));
        music.isPause = true;
        Engine.Run(0.1f);
        Assert.True(music.ad.isPaused);
        music.isPause = false;
        Engine.Run(0.1f);
        Assert.False(music.ad.isPaused);
        Assert.True(music.ad.isPlaying);
    }

    [Fact]
    public void M8_CleanUpRunsEachSecondAndFightersUnloadBundles()
    {
        Load("Main");
        // Main sets 60 frames per second and one vSync count.
        Assert.Equal((60, 1), (Application.targetFrameRate, QualitySettings.vSyncCount));
        Engine.Run(2.2f);
        // 2.2 s gives two unloads of unused resources, one per whole second.
        Assert.Equal(2, Resources.unloadCalls);

        Pick("TrainingMode", (1, 0, 1)).StartGame();
        Engine.Run(1.9f);
        Assert.Equal(0, AssetBundle.unloadCalls);
        Engine.Run(0.2f);
        // Starting a fight unloads asset bundles once, between 1.9 and 2.1 s after StartGame, and
        // not again in the next 5 s.
        Assert.Equal(1, AssetBundle.unloadCalls);
        Engine.Run(5);
        Assert.Equal(1, AssetBundle.unloadCalls);
    }
}
