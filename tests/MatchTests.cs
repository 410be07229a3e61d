/*
 * Drives whole matches through Play's helpers. Duel starts TrainingMode with one pick per team,
 * puts p1 at x 0 and the foe at x = gap, and fills the shared game, p1 and foe fields that each
 * test reads. Tests then press inputs, step frames with Engine.Frame, Engine.Run or Until, and
 * assert on AI, camera, HUD, map and character state. Until polls for up to seconds × 60 frames
 * and fails if the condition is still false, and Dispose fails the test if any script logged an
 * error.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MatchTests : Play
{
    [Fact]
    public void F8_ComputerChasesWhatItSeesAttacksAndTowersCallTheTeamBack()
    {
        // Foe uses list button 2 with play mode 3; Pick leaves computers at level 1, so the next
        // line raises this one to 4 before it acts.
        Duel(12, 0, 2, 3);
        game.CharaCenterInSceneTeam2[0].comLevel = 4;
        // The foe starts 12 units away and must be under x 6 within 2 s (120 frames).
        Until(() => foe.transform.position.x < 6, 2);
        Assert.True(game.CharaCenterInSceneTeam2[0].isTargetCharaPos);
        // p1 starts at 300 hp, so this waits up to 3 s for the foe's first hit.
        Until(() => p1.hp < 300, 3);
        Assert.Same(foe, p1.BeenAttackedChara);

        MapCtrl map = game.TheMapCtrl;
        Vector3 home = map.Team2TargetMapPos.position;
        TowerCtrl tower = map.gameObject.GetComponentsInTree<TowerCtrl>().First(t => t.team == 2);
        // Standing on team 2's tower pulls that team's target marker to the tower; only x is
        // compared, so the marker's y is not checked.
        p1.transform.position = tower.transform.position;
        Engine.Run(0.1f);
        Assert.Equal(tower.transform.position.x, map.Team2TargetMapPos.position.x);
        // At x -30 p1 is far from the tower, and the marker must return to the position saved
        // before it moved.
        p1.transform.position = new Vector3(-30, 0, 0);
        Engine.Run(0.1f);
        Assert.Equal(home, map.Team2TargetMapPos.position);

        // New match: team 1 gets p1 and an ally (list button 1, mode 3) in slot 1, and the ally
        // must come within 4 units of team 1's target marker in 8 s.
        game = Start("TrainingMode", (1, 0, 1), (1, 1, 3));
        CharaCtrl ally = game.CharaCenterInSceneTeam1[1].MainCharaCtrl;
        Until(() => ally.transform.position.x > game.TheMapCtrl.Team1TargetMapPos.position.x - 4, 8);
    }

    [Fact]
    public void AI_TargetPriorityCharaThenTowerThenMapWithADeadZone()
    {
        Duel(25, 0, 0, 3);
        CharaCtrlCenter com = game.CharaCenterInSceneTeam2[0];
        // With jumps disabled, the horizontal input below depends only on the chosen target.
        foe.AI_zhuiJiRatio = 2;
        foe.AI_jumpRatio = 0;
        Engine.Run(0.1f);
        // At a gap of 25 the computer is not targeting p1 yet but still steers left.
        Assert.False(com.isTargetCharaPos);
        Assert.Equal(-1, com.inputHorizontal);

        com.isTargetTowerPos = true;
        // The target is 10 right and 1.4 up: the expected input is (1, 0), so 1.4 of height gives
        // no vertical input.
        com.TargetTowerPos = new[] { foe.posX + 10, foe.posY + 1.4f, 0 };
        Engine.Frame();
        Assert.Equal((1, 0), (com.inputHorizontal, com.inputVertical));
        // The target is 2.4 right and 1.6 up: the expected input is (0, 1), so 2.4 falls in the
        // horizontal dead zone while 1.6 is enough to press up.
        com.TargetTowerPos = new[] { foe.posX + 2.4f, foe.posY + 1.6f, 0 };
        Engine.Frame();
        Assert.Equal((0, 1), (com.inputHorizontal, com.inputVertical));

        // Putting p1 8 units behind the foe makes it target p1 over the tower within 0.05 s.
        p1.transform.position = foe.transform.position - new Vector3(8, 0, 0);
        Engine.Run(0.05f);
        Assert.True(com.isTargetCharaPos);
        Assert.Equal(-1, com.inputHorizontal);
    }

    [Fact]
    public void F9_CameraLeadsTheFighterAndTheHudShowsItsState()
    {
        Duel(2.5f);
        CameraFollow camera = Scenes.Camera;
        Assert.True(camera.SkillList.activeSelf);
        Assert.False(camera.InputButton.activeSelf || camera.TrueInputButton.activeSelf);
        Press("J");
        Engine.Run(0.3f);
        // Precision 3 means three decimal places: the camera sits 3 units ahead of p1's camera
        // point, at z -10.
        Assert.Equal(p1.Campos.position.x + 3, camera.transform.position.x, 3);
        Assert.Equal(-10, camera.transform.position.z);
        Assert.Equal(("300/300", "Shifter", "2"), (camera.HpRatio.text, camera.CharaName.text, camera.textJ_Win.text));
        Assert.True(camera.imageJCD_Win.fillAmount > 0);
        Assert.Equal(0.4f, camera.FireMp.fillAmount, 3);
        Assert.Same(p1.HeadIconImage.sprite, camera.HeadIconImage.sprite);
        // The J hit leaves the foe at 260 of 300 hp, a bar scale of about 0.867.
        Assert.Equal(260 / 300f, foe.HpBar.localScale.x, 3);
        Assert.Equal((Color.white, new Color(1f, 0.25f, 0.25f)), (p1.HpBarSprite.color, foe.HpBarSprite.color));
        Assert.Equal(new Color(0f, 0.5f, 1f), p1.TeamSignSprite.color);

        Engine.Run(0.5f);
        // Setting the L button for exactly one frame acts as a tap.
        camera.DoButtonL(true);
        Engine.Frame();
        camera.DoButtonL(false);
        Assert.True(Is(p1, "L"));
        Engine.Run(0.5f);
        // Holding K for 0.1 s must leave p1 attackable in the air.
        camera.DoButtonK(true);
        Engine.Run(0.1f);
        camera.DoButtonK(false);
        Assert.True(p1.isAttackableAir);
        Assert.Equal("2", camera.textJAir_Win.text);
    }

    [Fact]
    public void Camera_StaysInsideTheMapsCameraBounds()
    {
        Duel(20);
        p1.transform.position = new Vector3(39, -9, 0);
        Engine.Run(0.1f);
        MapCtrl map = game.TheMapCtrl;
        Assert.Equal((map.CamMaxPos.position.x, map.CamMinPos.position.y), (Scenes.Camera.transform.position.x, Scenes.Camera.transform.position.y));
    }

    [Fact]
    public void F10_PauseFreezesTheMatchAndItsPageReloadsLeavesAndQuits()
    {
        // The music controller is taken from Main before the match, and the same object is checked
        // after the match pauses and reloads.
        Load("Main");
        MainBgmCtrl music = Scenes.Music;
        Duel(10);
        Input.Press("Cancel");
        Engine.Run(0.1f);
        Input.Release("Cancel");
        Assert.True(game.isPaused);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Scenes.Camera.PausePage.activeSelf);
        // While paused, timeScale is 0, so half a second of right input leaves p1 at x 0.
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        Assert.Equal(0, p1.transform.position.x);
        Scenes.Camera.SetIsPause(false);
        Engine.Run(0.2f);
        Assert.True(p1.transform.position.x > 1);
        Assert.False(Scenes.Camera.PausePage.activeSelf);
        // game.TimeScale reaches Time.timeScale on the next frame; it is set back to 1 so the
        // later steps run at full speed.
        game.TimeScale = 0.5f;
        Engine.Frame();
        Assert.Equal(0.5f, Time.timeScale);
        game.TimeScale = 1;

        // The music stays paused even after the match is resumed, and ReloadTheScene clears that
        // flag.
        Assert.True(music.isPause);
        Scenes.Camera.ReloadTheScene();
        Assert.False(music.isPause);
        // A new GameCtrl shows that the scene has reloaded.
        Until(() => Scenes.Game != game);
        Assert.Equal("TrainingMode", SceneManager.activeScene);
        Scenes.Camera.BackToMainMenu();
        Until(() => SceneManager.activeScene == "Main");

        Duel(10);
        Scenes.Camera.ExitGame();
        Assert.True(Engine.IsQuitting);
    }

    [Fact]
    public void F11_FormChangeCarriesStateToTheOtherFormWithinItsCaps()
    {
        Duel(20);
        CharaCtrlCenter center = game.CharaCenterInSceneTeam1[0];
        // Position, facing, hp, fireMp and superShield are set so the form change can be checked
        // against known values.
        p1.transform.position = new Vector3(5, 2, 0);
        p1.direction1 = -1;
        p1.hp = 250;
        p1.fireMp = 90;
        p1.superShield = 40;
        Until(() => p1.pNum == 1, 5);
        Press("P");
        Until(() => center.MainCharaState == 1, 1);
        Engine.Frame();
        CharaCtrl beast = center.MainCharaCtrl;
        Assert.Equal("ShifterBeast", beast.CharaName);
        Assert.False(p1.gameObject.activeSelf);
        // hp 250, superShield 40 and facing -1 carry over, while fireMp goes from 90 to 10.
        Assert.Equal((250f, 10f, 40f, -1), (beast.hp, beast.fireMp, beast.superShield, beast.direction1));
        Assert.InRange(beast.mp, 59.9f, 60f);
        Assert.Equal(5, beast.transform.position.x, 3);
        Assert.Equal("ShifterBeast", Scenes.Camera.CharaName.text);

        // The beast's 380 hp is over the 300 shown for the first form, so switching back must cap
        // hp at 300.
        beast.hp = 380;
        Until(() => beast.pNum == 1, 5);
        Press("P");
        Until(() => center.MainCharaState == 0, 1);
        Assert.Equal(300, p1.hp);
        Assert.True(p1.gameObject.activeSelf);
    }

    [Fact]
    public void F12_RingmasterJRotatesThroughThreeStrikesAndIcons()
    {
        Duel(20, 1);
        CharaCtrl_SkillLunHuan rotation = p1.GetComponent<CharaCtrl_SkillLunHuan>();
        // Each J press plays the next strike, and the rotation index goes 1, 2, then wraps to 0.
        // p1.imageJ must be the same object as the sprite entry for that index.
        foreach ((string strike, int next) in new[] { ("J1", 1), ("J2", 2), ("J3", 0) })
        {
            Press("J");
            Engine.Run(0.05f);
            Assert.True(Is(p1, strike), strike);
            Assert.Equal(next, rotation.J);
            Assert.Same(rotation.J_Sprite[next], p1.imageJ);
            Until(() => Is(p1, "idle"));
        }
        Engine.Run(0.05f);
        // After the wrap, the camera's J icon shows sprite 0 again.
        Assert.Same(rotation.J_Sprite[0].sprite, Scenes.Camera.imageJ_Win.sprite);
    }

    [Fact]
    public void F13_SpriteOrderButtonFollowAudioAndTowerAnimation()
    {
        Duel(20);
        p1.transform.position = new Vector3(0, 3.5f, 0);
        // p1 is lifted to y 3.5 and given fireMp 60 before the sorting order and HUD are checked.
        p1.fireMp = 60;
        Engine.Run(0.05f);
        Assert.Equal(97, p1.CharaSpriteRenderer[0].sortingOrder);
        Assert.Equal(Scenes.SkillTip.FollowedButtonTransform.position.x, Scenes.SkillTip.transform.position.x);
        Assert.Equal((0.15f, 25f, 250f), (p1.AdManager.ad.volume, p1.AdManager.ad.minDistance, p1.AdManager.ad.maxDistance));
        // H must queue the first clip as a one-shot on p1's audio source.
        Press("H");
        Assert.Contains(p1.AdManager.adClip[0], p1.AdManager.ad.oneShots);
        TowerCtrl tower = game.TheMapCtrl.gameObject.GetComponentsInTree<TowerCtrl>()[0];
        // The tower alternates glow and idle: glow within 2.5 s, then idle within 1 s.
        Assert.True(tower.myAnim.GetCurrentAnimatorStateInfo(0).IsName("glow") || tower.myAnim.GetCurrentAnimatorStateInfo(0).IsName("idle"));
        Until(() => tower.myAnim.GetCurrentAnimatorStateInfo(0).IsName("glow"), 2.5f);
        Until(() => tower.myAnim.GetCurrentAnimatorStateInfo(0).IsName("idle"), 1);
    }

    [Fact]
    public void Teleports_LandAheadOrBehindTheTargetInsideTheMap()
    {
        Duel(20, 1, 0, 0);
        Press("K");
        Engine.Run(0.1f);
        Press("I");
        Engine.Run(0.05f);
        Assert.Equal(6, p1.transform.position.x, 3);

        Until(() => Is(p1, "idle"));
        // From x 37 the same teleport would pass the map edge, so x is clamped to MaxPos.
        p1.transform.position = new Vector3(37, 0, 0);
        Engine.Run(5);
        Press("K");
        Engine.Run(0.1f);
        Press("I");
        Engine.Run(0.05f);
        Assert.Equal(game.TheMapCtrl.MaxPos.position.x, p1.transform.position.x);

        Until(() => Is(p1, "idle"));
        p1.transform.position = new Vector3(0, 0, 0);
        // With the foe at (10, 1), P lands p1 at (16, 1), 6 units past the foe at the foe's
        // height.
        foe.transform.position = new Vector3(10, 1, 0);
        p1.fireMp = 90;
        Until(() => p1.pNum == 1, 5);
        Press("P");
        Engine.Run(0.15f);
        Assert.Equal((16f, 1f), (p1.transform.position.x, p1.transform.position.y));
    }
}
