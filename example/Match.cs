using System;
using UnityEngine;

/// <summary>The session's match part: set-up through the select UI, then the fight.</summary>
public static class Match
{
    public static void Play()
    {
        GameCtrl game = Scenes.Game;
        game.FinishSelectMap();
        Console.WriteLine("Start without a map: map panel " + (game.SelectMap.activeSelf ? "still open" : "closed"));
        Scenes.MapButtons[1].AddMap();
        game.FinishSelectMap();
        Engine.Frame();
        Console.WriteLine("Map " + game.TheMapCtrl.name + " added; fighter panel " + (game.SelectChara.activeSelf ? "open" : "closed"));

        Engine.Frame();
        Console.WriteLine("Fighter list IDs: " + string.Join(", ", Array.ConvertAll(Scenes.CharaButtons, b => b.charaID)) + "; list isAB " + game.TheCharaSelectListCtrlCenter.isAB);
        Scenes.CharaButtons[0].AddChara();
        Press("Q");
        Press("R");
        Press("R");
        Press("S");
        Console.WriteLine("Page " + game.selectPageChara + " shown: " + game.SelectPageChara[1].activeSelf + "; team " + game.tmpTeamText.text + ", mode " + game.tmpPlayModeText.text + ", level " + game.tmpComLevelText.text);
        Engine.Frame();
        Scenes.CharaButtons[2].AddChara();
        Engine.Frame();
        Console.WriteLine("Team 2 slot 1: " + game.SelectCharaName.text + ", icon " + game.SelectCharaIcon[0].sprite.name + ", level badge " + game.SelectCharaDengJi.sprite.name);
        game.SwitchCDSet();
        game.SwitchCDSet();
        Console.WriteLine("Unlimited fire label: " + game.CDSet_text.text);

        game.StartGame();
        Engine.Run(3);
        Console.WriteLine("Match " + game.ModeName + " started: select UI " + (game.CanvasSelectUI.activeSelf ? "shown" : "hidden") + ", list started " + game.TheCharaSelectListCtrlCenter.isGameStarted + ", menu music paused " + game.TheMainBgmCtrl.isPause);
        foreach (CharaCtrlCenter fighter in new[] { game.CharaCenterInSceneTeam1[0], game.CharaCenterInSceneTeam2[0] })
        {
            Console.WriteLine("  " + fighter.MainCharaCtrl.CharaName + ": team " + fighter.team + ", play mode " + fighter.playMode + ", level " + fighter.comLevel + ", at " + fighter.MainCharaCtrl.transform.position + ", hp " + fighter.MainCharaCtrl.hp);
        }
        Console.WriteLine("Camera follows " + Scenes.Camera.TargetCharaCenter.MainCharaCtrl.CharaName + ", at " + Scenes.Camera.transform.position);
    }

    static void Press(string button)
    {
        Input.Press(button);
        Engine.Frame();
        Input.Release(button);
    }
}
