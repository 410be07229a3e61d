/*
 * Drives one scripted session through the game's own controls and prints what it observes. Play
 * stores Scenes.Game in the static game field, which every other step reads, so Play has to run
 * first. SetUp then fills the select UI and starts the match, Moves and Fight steer P1 with faked
 * input, Bout lets the fighters play on, and End checks the scoreboard, pause, the return to the
 * menu and quitting. Input comes from Input.SetAxis, Press and Release, and time moves only
 * through Engine.Frame and Engine.Run.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The session's match part: set-up through the select UI, P1's fight against a computer fighter
/// until a knock-out and respawn, a bout of computer fighters on both sides, the scoreboard, the
/// pause page, back to the main menu and quit.
/// </summary>
public static class Match
{
    static GameCtrl game;

    public static void Play()
    {
        game = Scenes.Game;
        SetUp();
        // P1 is the fighter in team 1's first slot, which only exists once SetUp has started the
        // game.
        CharaCtrl p1 = game.CharaCenterInSceneTeam1[0].MainCharaCtrl;
        Moves(p1);
        Fight(p1);
        Bout();
        End();
    }

    static void SetUp()
    {
        game.FinishSelectMap();
        // Finishing before any map is picked comes first, and the log shows whether the map panel
        // stays open.
        Console.WriteLine("Start without a map: map panel " + (game.SelectMap.activeSelf ? "still open" : "closed"));
        Scenes.MapButtons[1].AddMap();
        game.FinishSelectMap();
        Engine.Run(0.1f);
        Console.WriteLine("Map " + game.TheMapCtrl.name + " added under " + game.AddedMap.name + "; fighter panel " + (game.SelectChara.activeSelf ? "open" : "closed") + "; list isAB " + game.TheCharaSelectListCtrlCenter.isAB);

        Scenes.CharaButtons[0].AddChara();
        // The key presses between picks change the select state that the next log line reads:
        // page, team, slot, play mode and computer level.
        Press("D");
        Scenes.CharaButtons[1].AddChara();
        Press("Q");
        Press("A");
        Press("R");
        Press("S");
        Engine.Run(0.1f);
        Console.WriteLine("Page " + game.selectPageChara + " shows ID " + Scenes.CharaButtons[2].charaID + "; team " + game.tmpTeamText.text + ", slot " + game.tmpSelectCharaNum + ", mode " + game.tmpPlayModeText.text + ", level " + game.tmpComLevelText.text);
        Scenes.CharaButtons[2].AddChara();
        Press("D");
        Press("W");
        Scenes.CharaButtons[0].AddChara();
        Engine.Frame();
        Console.WriteLine("Team 2 second slot: " + game.SelectCharaName.text + ", portrait " + game.SelectCharaLiHui.sprite.name + ", level badge " + game.SelectCharaDengJi.sprite.name + ", slot icons " + game.SelectCharaIcon[0].sprite.name + " " + game.SelectCharaIcon[1].sprite.name + " " + game.SelectCharaIcon[2].sprite.name);
        // The setting is switched twice, so it ends where it began, and both states are logged.
        game.SwitchCDSet();
        Console.WriteLine("Unlimited fire " + game.UnlimitedFire + " (" + game.CDSet_text.text + ")");
        game.SwitchCDSet();
        Console.WriteLine("Unlimited fire " + game.UnlimitedFire + " (" + game.CDSet_text.text + ")");

        game.StartGame();
        Console.WriteLine("Started: select UI " + (game.CanvasSelectUI.activeSelf ? "shown" : "hidden") + ", menu music paused " + game.TheMainBgmCtrl.isPause + ", first slots spawned " + (game.CharaInSceneTeam1[0] != null) + "/" + (game.CharaInSceneTeam1[1] != null));
        Engine.Run(2.1f);
        Console.WriteLine("Match " + game.ModeName + ": list started " + game.TheCharaSelectListCtrlCenter.isGameStarted);
        foreach (CharaCtrlCenter fighter in Fighters())
        {
            Console.WriteLine("  team " + fighter.team + " " + fighter.MainCharaCtrl.CharaName + ": play mode " + fighter.playMode + ", level " + fighter.comLevel + ", at " + fighter.MainCharaCtrl.transform.position);
        }
        Console.WriteLine("Camera follows " + Scenes.Camera.TargetCharaCenter.MainCharaCtrl.CharaName + ", at " + Scenes.Camera.transform.position);
    }

    static CharaCtrlCenter[] Fighters()
    {
        // Empty slots are dropped, so callers get between zero and four fighters.
        return Array.FindAll(new[] { game.CharaCenterInSceneTeam1[0], game.CharaCenterInSceneTeam1[1], game.CharaCenterInSceneTeam2[0], game.CharaCenterInSceneTeam2[1] }, c => c != null);
    }

    static void Moves(CharaCtrl p1)
    {
        // Each direction is held for 0.3 s, and the log shows the change in position and the
        // facing. Up-right sets both axes.
        foreach ((string name, int h, int v) in new[] { ("right", 1, 0), ("up-right", 1, 1), ("down", 0, -1), ("left", -1, 0) })
        {
            Vector3 from = p1.transform.position;
            Input.SetAxis("Horizontal", h);
            Input.SetAxis("Vertical", v);
            Engine.Run(0.3f);
            Console.WriteLine("P1 runs " + name + ": moved " + (p1.transform.position - from) + ", facing " + p1.direction1);
        }
        // Both axes go back to 0, so the touch stick test that follows starts from rest.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        // This is a drag of 40 straight up on the touch stick, held for 0.3 s before the drag
        // ends.
        Scenes.Camera.YaoGan.OnDrag(new PointerEventData { delta = new Vector2(0, 40) });
        Vector3 start = p1.transform.position;
        Engine.Run(0.3f);
        Scenes.Camera.YaoGan.OnEndDrag(new PointerEventData());
        Console.WriteLine("Touch stick up: moved " + (p1.transform.position - start));
        Engine.Run(0.3f);
        Press("K");
        Engine.Run(0.3f);
        // Height is read 0.3 s after K and again 0.7 s later, 1 s after the jump.
        Console.WriteLine("P1 jumps: height " + p1.posZ.ToString("0.0") + " after 0.3 s");
        Engine.Run(0.7f);
        Console.WriteLine("Lands: height " + p1.posZ + ", " + State(p1));
        Press("O");
        Engine.Run(0.4f);
        Console.WriteLine("P1 dashes: charges " + p1.dashNum + "/" + p1.maxDashNum);
    }

    static void Fight(CharaCtrl p1)
    {
        int frames = 0;
        CharaCtrlCenter down = null;
        // The loop is capped at 60 * 90 = 5400 frames, which is 90 s at 60 frames a second. Each
        // Chase call advances exactly one frame, so frames counts frames.
        while (down == null && frames < 60 * 90)
        {
            // The nearest target is picked by x distance only, and a tie goes to the second slot
            // because the test is strictly less than. Both team 2 slots are read here.
            CharaCtrl nearest = Math.Abs(game.CharaCenterInSceneTeam2[0].MainCharaCtrl.posX - p1.posX) < Math.Abs(game.CharaCenterInSceneTeam2[1].MainCharaCtrl.posX - p1.posX) ? game.CharaCenterInSceneTeam2[0].MainCharaCtrl : game.CharaCenterInSceneTeam2[1].MainCharaCtrl;
            Chase(p1, nearest, frames++);
            // The loop stops at the first fighter on either team with a death recorded.
            down = Array.Find(Fighters(), f => f.deathNum > 0);
        }
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Engine.Run(0.1f);
        Console.WriteLine("Knock-out after " + (frames / 60f).ToString("0.0") + " s of fighting: " + (down == null ? "none" : down.MainCharaCtrl.CharaName + " of team " + down.team));
        foreach (CharaCtrlCenter fighter in Fighters())
        {
            Status(fighter.MainCharaCtrl);
        }
        DefeatInfoCtrl banner = Scenes.Camera.TheDefeatInfoCtrl;
        Console.WriteLine("Banner: " + banner.KillCharaImg.sprite.name + " " + banner.KillCharaTeamImg.color + " beat " + banner.DeathCharaImg.sprite.name + " " + banner.DeathCharaTeamImg.color + ", streak " + banner.DefeatNumImg.sprite.name + ", " + banner.DefeatStateImg.sprite.name);
        Scoreboard();
        CharaCtrl fallen = down.MainCharaCtrl;
        // Frames run one at a time until the die animation stops, and only then is the respawn
        // logged.
        while (fallen.CheckAnimationIsPlaying("die") == 1)
        {
            Engine.Frame();
        }
        Console.WriteLine(fallen.CharaName + " (team " + fallen.team + ") respawns at " + fallen.transform.position + " with hp " + fallen.hp + ", mp " + fallen.mp + ", J charges " + fallen.jNum + ", reborn bar " + fallen.RebornBar.localScale.x);
    }

    /// <summary>P1's keys: close in on the target and use whatever skill is ready.</summary>
    static void Chase(CharaCtrl p1, CharaCtrl target, int frame)
    {
        float dx = target.posX - p1.posX;
        float dy = target.posY - p1.posY;
        // P1 stops pushing on x once within 3 units of the target, and on y once within 0.8.
        Input.SetAxis("Horizontal", Math.Abs(dx) > 3 ? Math.Sign(dx) : 0);
        Input.SetAxis("Vertical", Math.Abs(dy) > 0.8f ? Math.Sign(dy) : 0);
        // A skill is tried only on every 15th frame, and only when the target is within 2 on y and
        // 12 on x and P1 faces it.
        if (frame % 15 == 0 && Math.Abs(dy) < 2 && Math.Abs(dx) < 12 && Math.Sign(dx) == p1.direction1)
        {
            // The skill is chosen in this order: L beyond 5 units; otherwise H if fire mp is at
            // least hFireMp; otherwise U if a U charge is left and mp is over 40; otherwise J.
            // With dx 7 the choice is L. With dx 4, fire mp 60 and hFireMp 50, it is H.
            string skill = Math.Abs(dx) > 5 ? "L" : p1.fireMp >= p1.hFireMp ? "H" : p1.uNum > 0 && p1.mp > 40 ? "U" : "J";
            Input.Press(skill);
            Engine.Frame();
            Input.Release(skill);
        }
        else if (frame % 90 == 45)
        {
            // Frames 45, 225, 405 and so on dash with O, while frames 135, 315 and so on jump with
            // K. Every branch advances exactly one frame.
            Press(frame % 180 == 45 ? "O" : "K");
        }
        else
        {
            Engine.Frame();
        }
    }

    static void Bout()
    {
        // No input is given during these 25 s, since Fight zeroed both axes before returning.
        Engine.Run(25);
        Console.WriteLine("A bout of computer fighters on both sides, 25 s:");
        foreach (CharaCtrlCenter fighter in Fighters())
        {
            Console.WriteLine("  team " + fighter.team + " " + fighter.MainCharaCtrl.CharaName + ": kills " + fighter.killNum + ", deaths " + fighter.deathNum + ", hp " + fighter.MainCharaCtrl.hp.ToString("0"));
        }
    }

    static void End()
    {
        // TAB counts as held only between Press and Release, and 0.1 s runs in each state before
        // the scoreboard is checked.
        Input.Press("TAB");
        Engine.Run(0.1f);
        Console.WriteLine("TAB held: scoreboard " + (Scenes.Camera.TAB_UI.activeSelf ? "shown" : "hidden"));
        Scoreboard();
        Input.Release("TAB");
        Engine.Run(0.1f);
        Console.WriteLine("TAB released: scoreboard " + (Scenes.Camera.TAB_UI.activeSelf ? "shown" : "hidden"));

        Input.Press("Cancel");
        Engine.Run(0.1f);
        Input.Release("Cancel");
        // x is read before the 1 s run, and an unchanged value afterwards is logged as frozen.
        float x = game.CharaCenterInSceneTeam2[0].MainCharaCtrl.posX;
        Engine.Run(1);
        Console.WriteLine("Cancel: paused " + game.isPaused + ", time scale " + Time.timeScale + ", pause page " + Scenes.Camera.PausePage.activeSelf + ", fighters frozen " + (x == game.CharaCenterInSceneTeam2[0].MainCharaCtrl.posX));
        // The game resumes directly through the camera's SetIsPause, not through input.
        Scenes.Camera.SetIsPause(false);
        Engine.Frame();
        Console.WriteLine("Resume: paused " + game.isPaused + ", time scale " + Time.timeScale);

        // The music controller is taken before leaving, so it can still be read after the scene
        // changes.
        MainBgmCtrl music = game.TheMainBgmCtrl;
        Scenes.Camera.BackToMainMenu();
        // Frames run until the active scene is named Main, with no cap on their number.
        while (SceneManager.activeScene != "Main")
        {
            Engine.Frame();
        }
        Engine.Run(0.5f);
        Console.WriteLine("Back to " + SceneManager.activeScene + ": menu music paused " + music.isPause + ", playing " + music.ad.clip.name);
        Scenes.Loader.ExitGame();
        Engine.Run(1);
        Console.WriteLine("Quit: the frame loop has stopped " + Engine.IsQuitting);
    }

    static void Status(CharaCtrl c)
    {
        Console.WriteLine("  team " + c.team + " " + c.CharaName + ": hp " + c.hp.ToString("0") + ", mp " + c.mp.ToString("0") + ", fire mp " + c.fireMp.ToString("0") + ", charges dash " + c.dashNum + " J " + c.jNum + " L " + c.lNum + " U " + c.uNum + " H " + c.hNum + ", kills " + c.ParentCharaCtrlCenter.killNum + ", deaths " + c.ParentCharaCtrlCenter.deathNum + ", " + State(c));
    }

    static void Scoreboard()
    {
        CameraFollow camera = Scenes.Camera;
        Console.WriteLine("Scoreboard: team 1 kills " + camera.Team1KillNumSum.text + " (" + camera.Team1KillNum[0].text + "/" + camera.Team1DeathNum[0].text + ", " + camera.Team1KillNum[1].text + "/" + camera.Team1DeathNum[1].text + ")"
            + ", team 2 kills " + camera.Team2KillNumSum.text + " (" + camera.Team2KillNum[0].text + "/" + camera.Team2DeathNum[0].text + ", " + camera.Team2KillNum[1].text + "/" + camera.Team2DeathNum[1].text + ")");
    }

    /// <summary>
    /// Returns the first listed state that is playing, in list order. When none of them plays, the
    /// result is "attacking", so any unlisted state reads as attacking.
    /// </summary>
    static string State(CharaCtrl c)
    {
        foreach (string state in new[] { "idle", "run", "runStop", "jump", "jumpFall", "jumpStop", "hurt", "hurtFly1", "hurtFly2", "hittenDown", "lieDown", "getUp", "die" })
        {
            if (c.CheckAnimationIsPlaying(state) == 1)
            {
                return state;
            }
        }
        return "attacking";
    }

    /// <summary>
    /// Holds a button for exactly one frame.
    /// </summary>
    static void Press(string button)
    {
        Input.Press(button);
        Engine.Frame();
        Input.Release(button);
    }
}
