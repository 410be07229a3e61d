using System;
using System.IO;
using System.Linq;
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

    protected GameCtrl game;
    protected CharaCtrl p1;
    protected CharaCtrl foe;

    /// <summary>P1 (team 1) and a second player or a computer (team 2) face to face.</summary>
    protected void Duel(float gap, int p1Chara = 0, int foeChara = 0, int foeMode = 2)
    {
        game = Start("TrainingMode", (1, p1Chara, 1), (2, foeChara, foeMode));
        p1 = game.CharaCenterInSceneTeam1[0].MainCharaCtrl;
        foe = game.CharaCenterInSceneTeam2[0].MainCharaCtrl;
        p1.transform.position = new Vector3(0, 0, 0);
        foe.transform.position = new Vector3(gap, 0, 0);
        p1.direction1 = 1;
        foe.direction1 = -1;
        Engine.Run(0.1f);
    }

    protected static bool Is(CharaCtrl c, string state)
    {
        return c.CheckAnimationIsPlaying(state) == 1;
    }

    protected static int Active(CharaCtrl c, int pool)
    {
        return c.attackerObjectPools[pool].attackers.Count(a => a.gameObject.activeSelf);
    }

    protected static void Until(Func<bool> done, float seconds = 3)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }
}
