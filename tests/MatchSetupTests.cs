/*
 * Xunit facts on the match setup screens that Pick leads to. They cover choosing a map, turning
 * the fighter list pages, cycling the settings of the focused slot by keys, filling a slot with a
 * fighter, the unlimited-fire switch, and StartGame spawning fighters into the chosen map.
 * Selections are made with key presses through Press or by calling GameCtrl and button methods
 * directly, and read back from GameCtrl's arrays, texts and icons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchSetupTests : Play
{
    [Fact]
    public void S1_ChosenMapIsAddedAndOpensTheFighterPanel()
    {
        Load("ClassicMode");
        GameCtrl game = Scenes.Game;
        Assert.Equal("HarborIcon", Scenes.MapButtons[0].icon.sprite.name);
        // With no map added yet, finishing does nothing: the map panel stays and TheMapCtrl stays
        // null.
        game.FinishSelectMap();
        Assert.True(game.SelectMap.activeSelf);
        Assert.False(game.SelectChara.activeSelf);
        Assert.Null(game.TheMapCtrl);

        Scenes.MapButtons[1].AddMap();
        game.FinishSelectMap();
        Assert.Equal("Temple", game.TheMapCtrl.name);
        // The added map is a separate object from the button's own, placed under AddedMap and
        // pointed back at this GameCtrl.
        Assert.NotSame(Scenes.MapButtons[1].TheMapCtrl, game.TheMapCtrl);
        Assert.Same(game.AddedMap.transform, game.TheMapCtrl.transform.parent);
        Assert.Same(game, game.TheMapCtrl.TheGameCtrl);
        Assert.False(game.SelectMap.activeSelf);
        Assert.True(game.SelectChara.activeSelf);
    }

    [Fact]
    public void S2_ListPagesGiveOneBasedIdsAndIcons()
    {
        GameCtrl game = Pick("ClassicMode");
        Engine.Run(0.1f);
        // Buttons carry one-based ids: the first has id 1.
        Assert.Equal(new[] { 1, 2 }, Scenes.CharaButtons.Take(2).Select(b => b.charaID));
        Assert.Equal("RingmasterHead", Scenes.CharaButtons[1].icon.sprite.name);
        Press("S");
        Engine.Run(0.1f);
        // S moves to the second page, whose first button is the third in the list with id 3. The
        // next S wraps back to the first page.
        Assert.Equal((false, true), (game.SelectPageChara[0].activeSelf, game.SelectPageChara[1].activeSelf));
        Assert.Equal(3, Scenes.CharaButtons[2].charaID);
        Assert.Equal("SpikerHead", Scenes.CharaButtons[2].icon.sprite.name);
        Press("S");
        Assert.True(game.SelectPageChara[0].activeSelf);
        Press("W");
        // W on the first page wraps to the last, page index 1.
        Assert.Equal(1, game.selectPageChara);
        // One click for the map, one for each page turn.
        Assert.Equal(4, game.GameCtrlAd.oneShots.Count(c => c == game.GameCtrlAdClip[0]));
    }

    [Fact]
    public void S3_SlotSettingsCycleByKeysAndShowInTexts()
    {
        GameCtrl game = Pick("TrainingMode");
        Press("Q");
        Press("E");
        Press("R");
        Press("A");
        // Q, E and R step team, play mode and com level one past their start. A moves the focus
        // left from slot 0 and wraps to slot 3, where the cursor follows.
        Assert.Equal(("2", "P2", "2"), (game.tmpTeamText.text, game.tmpPlayModeText.text, game.tmpComLevelText.text));
        Assert.Equal(3, game.tmpSelectCharaNum);
        Assert.Equal(game.SelectCharaPos[3].position.x, game.SelectCharaGuangBiao.position.x);
        Press("D");
        // D from slot 3 wraps the focus to slot 0.
        Assert.Equal(0, game.tmpSelectCharaNum);
        for (int i = 0; i < 3; i++)
        {
            Press("Q");
            Press("E");
            Press("R");
        }
        // After three more presses of each key, all three values read 1 again.
        Assert.Equal((1, 1, 1), (game.tmpTeam, game.tmpPlayMode, game.tmpComLevel));
        Assert.Equal("P1", game.tmpPlayModeText.text);

        game = Pick("ClassicMode");
        Press("E");
        Engine.Frame();
        // In ClassicMode, E on slot 0 leaves the text at P1.
        Assert.Equal("P1", game.tmpPlayModeText.text);
        Press("D");
        Assert.Equal(3, game.tmpPlayMode);
        Press("A");
        Press("Q");
        Engine.Frame();
        // Slot 1 holds play mode 3, which shows as com.
        Assert.Equal("com", game.tmpPlayModeText.text);
    }

    [Fact]
    public void S4_PickFillsTheFocusedSlotAndItsDisplay()
    {
        GameCtrl game = Pick("TrainingMode");
        game.ChangeTmpTeam();
        game.ChooseTmpSelectChara(1);
        game.ChangeTmpPlayMode();
        game.ChangeTmpPlayMode();
        game.ChangeTmpComLevel();
        game.ChangeTmpComLevel();
        Scenes.CharaButtons[1].AddChara();
        Engine.Frame();
        // Team 2, slot 1, two play-mode steps and two com-level steps give play mode 3 and com
        // level 3. Button 1 has id 2, so slot 1 of team 2 stores id 2 and icon 2 of CharaIconList.
        Assert.Equal((2, 3, 3), (game.CharaIDTeam2[1], game.CharaBeenSelectedTeam2PlayMode[1], game.CharaBeenSelectedTeam2ComLevel[1]));
        Assert.Same(game.CharaIconList[2], game.CharaIconBeenSelectedTeam2[1]);
        // Slot 0 of the icon row still shows None, and slot 1 shows the picked head.
        Assert.Equal(("None", "RingmasterHead"), (game.SelectCharaIcon[0].sprite.name, game.SelectCharaIcon[1].sprite.name));
        Assert.Equal(("Ringmaster", "RingmasterPortrait", "RingmasterSmallPortrait"), (game.SelectCharaName.text, game.SelectCharaLiHui.sprite.name, game.SelectCharaXiaoLiHui.sprite.name));
        Assert.Same(game.SelectCharaDengJiPool[2].sprite, game.SelectCharaDengJi.sprite);
        Assert.Equal(Scenes.CharaButtons[1].transform.position.x, game.CharaGuangBiao.position.x);
        // Filling a slot sets isAB on the list's control center.
        Assert.True(game.TheCharaSelectListCtrlCenter.isAB);
        game.ChooseTmpSelectChara(2);
        Engine.Frame();
        // Moving the focus to empty slot 2 clears the name and shows the None level image.
        Assert.Equal(("", "None"), (game.SelectCharaName.text, game.SelectCharaDengJi.sprite.name));
        // A button whose page has no control center has no GameCtrl: pressing it picks nothing.
        Scenes.CharaButtons[0].GameController = null;
        Scenes.CharaButtons[0].AddChara();
        Engine.Frame();
        Assert.Null(game.CharaIconBeenSelectedTeam2[2]);
    }

    [Fact]
    public void S5_UnlimitedFireTogglesItsLabelAndReachesFighters()
    {
        GameCtrl game = Pick("TrainingMode", (1, 0, 1));
        game.SwitchCDSet();
        // The label flips between two fixed texts at each switch.
        Assert.Equal("开", game.CDSet_text.text);
        game.StartGame();
        Engine.Run(0.1f);
        Assert.True(game.CharaCenterInSceneTeam1[0].UnlimitedFire);
        game.SwitchCDSet();
        Assert.Equal("关", game.CDSet_text.text);
        Engine.Frame();
        // The change reaches an already spawned fighter after one frame.
        Assert.False(game.CharaCenterInSceneTeam1[0].UnlimitedFire);
    }

    [Fact]
    public void S6_StartSpawnsEachSlotHalfASecondApartAtItsTeamPoint()
    {
        Load("Main");
        MainBgmCtrl music = Scenes.Music;
        GameCtrl game = Pick("ClassicMode", (1, 0, 1), (1, 1, 3), (2, 1, 3));
        // Marking icon 1's CharaState as 1 does not stop its slot from spawning; the slot only
        // comes later, as the next asserts show.
        game.CharaIconList[1].GetComponent<CharaIconCtrlCenter>().CharaState = 1;
        game.StartGame();
        Assert.False(game.CanvasSelectUI.activeSelf);
        // Starting hides the selection canvas and pauses the menu music.
        Assert.True(music.isPause);
        Assert.NotNull(game.CharaInSceneTeam1[0]);
        Assert.NotNull(game.CharaInSceneTeam2[0]);
        // Only the first slot of each team spawns at once. The second team-1 slot appears after
        // 0.55 s, half a second later.
        Assert.Null(game.CharaInSceneTeam1[1]);
        Assert.Same(game.CharaCenterInSceneTeam1[0], Scenes.Camera.TargetCharaCenter);
        Engine.Run(0.55f);
        Assert.NotNull(game.CharaInSceneTeam1[1]);
        // The match counts as started only after roughly two seconds in all.
        Assert.False(game.TheCharaSelectListCtrlCenter.isGameStarted);
        Engine.Run(1.5f);
        Assert.True(game.TheCharaSelectListCtrlCenter.isGameStarted);
        Assert.Equal("ClassicMode", game.ModeName);

        CharaCtrlCenter p1 = game.CharaCenterInSceneTeam1[0];
        CharaCtrlCenter ally = game.CharaCenterInSceneTeam1[1];
        // p1's first MainChara object is inactive, while the center itself is active.
        Assert.Equal((1, 1, "ShifterBeast", false), (p1.team, p1.playMode, p1.MainCharaCtrl.CharaName, p1.MainChara[0].activeSelf));
        Assert.Equal((1, 3, 1, "Ringmaster"), (ally.team, ally.playMode, ally.comLevel, ally.MainCharaCtrl.CharaName));
        Assert.True(p1.gameObject.activeSelf);
        Vector3 home = game.TheMapCtrl.CharaTeam1Pos.position;
        // Fighters spawn within 4 units in x of their team's point on the map.
        Assert.InRange(p1.MainCharaCtrl.transform.position.x, home.x - 4, home.x + 4);
        Assert.Equal(2, game.CharaCenterInSceneTeam2[0].MainCharaCtrl.team);
    }
}
