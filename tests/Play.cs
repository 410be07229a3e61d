using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the stand-in afresh with the example's scenes, and fails if a script threw.
/// </summary>
public abstract class Play : IDisposable
{
    protected Play()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "brawler-test-prefs.txt");
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    protected static void Press(string button)
    {
        Input.Press(button);
        Engine.Frame();
        Input.Release(button);
    }

    /// <summary>
    /// Picks the first map, then each (team, list button, play mode) in its team's next slot, as a
    /// player would in the select UI (Classic sets the play mode itself). Level 1 for computers.
    /// </summary>
    protected static GameCtrl Pick(string scene, params (int team, int chara, int mode)[] picks)
    {
        Load(scene);
        GameCtrl game = Scenes.Game;
        Scenes.MapButtons[0].AddMap();
        game.FinishSelectMap();
        Engine.Frame();
        int[] slots = new int[5];
        foreach ((int team, int chara, int mode) in picks)
        {
            if (game.selectPageChara != chara / 2)
            {
                game.AddSelectPage(1);
                Engine.Frame();
            }
            while (game.tmpTeam != team)
            {
                game.ChangeTmpTeam();
            }
            game.ChooseTmpSelectChara(slots[team]++);
            Engine.Frame();
            while (game.GameMode == 0 && game.tmpPlayMode != mode)
            {
                game.ChangeTmpPlayMode();
            }
            Scenes.CharaButtons[chara].AddChara();
        }
        return game;
    }

    /// <summary>Picks, starts the match and lets every slot spawn.</summary>
    protected static GameCtrl Start(string scene, params (int team, int chara, int mode)[] picks)
    {
        GameCtrl game = Pick(scene, picks);
        game.StartGame();
        Engine.Run(2.1f);
        return game;
    }
}
