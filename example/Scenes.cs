using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Plays the engine's part for the scenes that src/ loads by name: each is built in code, wired as
/// its scripts read it, and registered with the stand-in. The last built parts are kept here for
/// the session and the tests.
/// </summary>
public static partial class Scenes
{
    public static MainMenu Menu;
    public static SceneCtrl Loader;
    public static GameBasicSetting Settings;
    public static MainBgmCtrl Music;

    public static void Register()
    {
        SceneManager.Register("Main", BuildMain);
        SceneManager.Register("ClassicMode", () => BuildMatch(1));
        SceneManager.Register("TrainingMode", () => BuildMatch(0));
    }

    static SceneCtrl BuildLoader(Transform canvas)
    {
        SceneCtrl loader = Ui("SceneCtrl", canvas).AddComponent<SceneCtrl>();
        loader.LoadingScreen = Ui("LoadingScreen", loader.transform, 0, 0, false);
        loader.LoadingSlider = Img("LoadingSlider", loader.LoadingScreen.transform);
        loader.LoadingSlider.fillAmount = 0;
        return loader;
    }

    static void BuildMain()
    {
        Transform canvas = Ui("Canvas", null).transform;
        Loader = BuildLoader(canvas);

        Menu = Ui("MainMenu", canvas).AddComponent<MainMenu>();
        Menu.TheSceneCtrl = Loader;
        Menu.SingleSelectMode = new[] { Ui("ClassicPage", Menu.transform), Ui("TrainingPage", Menu.transform, 0, 0, false), Ui("AboutPage", Menu.transform, 0, 0, false) };
        Menu.SingleSelectModeMaxNum = 2;

        Settings = Ui("GameBasicSetting", canvas).AddComponent<GameBasicSetting>();
        Settings.SettingInterface = Ui("SettingInterface", Settings.transform, 0, 0, false);
        Settings.VolumeScrollBar = Ui("VolumeScrollBar", Settings.SettingInterface.transform).AddComponent<Scrollbar>();

        GameObject system = Obj("System", null);
        system.AddComponent<StartSetting>();
        system.AddComponent<BasicVolumeUpdate>();
        system.AddComponent<BasicScreenUpdate>();
        system.AddComponent<ResourcesControl>();

        GameObject bgm = Obj("MainBgm", null);
        bgm.tag = "MainBgm";
        Music = bgm.AddComponent<MainBgmCtrl>();
        Music.ad = bgm.AddComponent<AudioSource>();
        Music.Bgms = new[] { Sound("MenuTheme"), Sound("BattleTheme"), Sound("CreditsTheme") };
        Music.BgmNum = 2;
    }
}
