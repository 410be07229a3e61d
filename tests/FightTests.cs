/*
 * Xunit facts that play a two-fighter match through the Play base class. Each test sets up a fight
 * with Duel, then drives it with input (axes and key presses), the on-screen stick or direct calls
 * such as BeenHurt. Engine.Run, Engine.Frame and Until advance time before the asserts. The
 * asserts read animator states through Is, plus counters, charges, pools of attackers and effects,
 * and the team tallies on game. Several tests build on KnockOut, which leaves the second player
 * dead in front of p1.
 */
using System;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class FightTests : Play
{
    [Fact]
    public void F1_KeysStickAndSecondPlayerRunInEightDirectionsAndJump()
    {
        Duel(20);
        foreach ((int h, int v) in new[] { (1, 0), (1, 1), (0, 1), (-1, 1), (-1, 0), (-1, -1), (0, -1), (1, -1) })
        {
            Input.SetAxis("Horizontal", h);
            Input.SetAxis("Vertical", v);
            // The fighter first runs for 0.1 s in the new direction, so the turn from the previous
            // pair does not enter the 0.3 s displacement measured next.
            Engine.Run(0.1f);
            Vector3 from = p1.transform.position;
            Engine.Run(0.3f);
            Vector3 moved = p1.transform.position - from;
            // Doubling and then truncating to int treats any drift under half a unit as no
            // movement. For example, moved.x = 0.4 gives (int)0.8 = 0 and sign 0, while 1.2 gives
            // 2 and sign 1.
            Assert.Equal((h, v), (Math.Sign((int)(moved.x * 2)), Math.Sign((int)(moved.y * 2))));
            // When h is 0, direction1 keeps the facing from the previous pair. For (0, 1) after
            // (1, 1) it stays 1, and for (0, -1) after (-1, -1) it stays -1.
            Assert.Equal(h == 0 ? p1.direction1 : h, p1.direction1);
            Assert.True(Is(p1, "run"));
        }
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Engine.Run(0.3f);
        Assert.True(Is(p1, "idle"));

        Press("K");
        Engine.Run(0.2f);
        // Measured 0.2 s into the jump, posZ must already be above 3. Once the fighter is back to
        // idle it must be 0 again.
        Assert.True(p1.posZ > 3);
        Until(() => Is(p1, "idle"));
        Assert.Equal(0, p1.posZ);

        float y = p1.transform.position.y;
        // A downward drag of 40 on the stick must move p1 more than a unit down in y within 0.3 s,
        // as the Vertical axis would.
        Scenes.Camera.YaoGan.OnDrag(new PointerEventData { delta = new Vector2(0, -40) });
        Engine.Run(0.3f);
        Assert.True(p1.transform.position.y < y - 1);
        Scenes.Camera.YaoGan.OnEndDrag(new PointerEventData());
        // Ending the drag must clear the stick's force vector, or p1 would keep drifting.
        Assert.Equal(Vector2.zero, Scenes.Camera.YaoGan.m_ForceVector);

        float x = foe.transform.position.x;
        // The second player's horizontal axis moves foe and turns it to face +x.
        Input.SetAxis("HorizontalP2", 1);
        Engine.Run(0.3f);
        Assert.True(foe.transform.position.x > x + 1);
        Assert.Equal(1, foe.direction1);
    }

    [Fact]
    public void F2_DashSpendsChargesThatRefillAndOutOfAStunIsAHurtDash()
    {
        Duel(10);
        Press("O");
        // Checked with no time run: the O press switches to Dash at once.
        Assert.True(Is(p1, "Dash"));
        Engine.Run(0.4f);
        Assert.True(p1.transform.position.x > 3);
        Press("O");
        Engine.Run(0.4f);
        // The third press comes while no charge is left, so no Dash starts and dashNum reads 0.
        Press("O");
        Assert.False(Is(p1, "Dash"));
        Assert.Equal(0, p1.dashNum);
        Engine.Run(1.6f);
        // 1.6 s of waiting refills exactly one charge.
        Assert.Equal(1, p1.dashNum);

        // Standing 2.5 to the left of foe puts p1 where the second player's J press hits it.
        p1.transform.position = foe.transform.position - new Vector3(2.5f, 0, 0);
        Press("JP2");
        Until(() => Is(p1, "hurt"));
        Engine.Run(0.22f);
        Press("O");
        // 0.22 s into the stun, O gives a HurtDash instead of a Dash. It takes dashNum to -1, one
        // below empty, and restores stamina to its maximum.
        Assert.True(Is(p1, "HurtDash"));
        Assert.Equal(-1, p1.dashNum);
        Assert.Equal(p1.maxStamina, p1.stamina);
        Engine.Run(0.4f);
        // After the hurt dash p1 is protected.
        Assert.True(p1.isProtect);
    }

    [Fact]
    public void F3_SkillsSpendChargesAndMpAndSpawnAttackersEffectsAndShakes()
    {
        Duel(35);
        Press("J");
        Engine.Run(0.1f);
        Assert.True(Is(p1, "J"));
        // The J press spent one of three charges (3 to 2). After 0.6 s the count is back at 3.
        Assert.Equal(2, p1.jNum);
        Assert.Equal(1, Active(p1, 0));
        Assert.Contains(p1.effectObjectPools[0].effects, e => e.gameObject.activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(3, p1.jNum);
        // Holding J for 0.3 s instead of tapping it gives JCombo, which leaves jNum at 1 from 3.
        Input.Press("J");
        Engine.Run(0.3f);
        Input.Release("J");
        Assert.True(Is(p1, "JCombo"));
        Assert.Equal(1, p1.jNum);
        Engine.Run(0.4f);

        Press("L");
        Engine.Run(0.3f);
        Assert.Equal(1, p1.lNum);
        Assert.InRange(p1.mp, 90, 92);
        // The L bolt comes from pool 1. After 0.3 s it is already more than 3 units ahead of p1 in
        // x.
        Attacker bolt = p1.attackerObjectPools[1].attackers.First(a => a.gameObject.activeSelf);
        Assert.True(bolt.transform.position.x > p1.transform.position.x + 3);

        // With fireMp at 60, H leaves 10 and spends its only charge (hNum 0), so H costs 50
        // fireMp.
        p1.fireMp = 60;
        // total is static and shared by every impulse source and every test, so only its rise from
        // this reading is checked.
        int shakes = CinemachineImpulseSource.total;
        Engine.Run(0.3f);
        Press("H");
        Engine.Run(0.3f);
        Assert.Equal((0, 10f), (p1.hNum, p1.fireMp));
        Assert.Equal(1, Active(p1, 4));
        // H produced exactly one impulse.
        Assert.Equal(shakes + 1, CinemachineImpulseSource.total);
        Engine.Run(0.6f);

        Press("K");
        Engine.Run(0.1f);
        Press("J");
        // J pressed 0.1 s into a jump gives the air version, JAir, with one jAirNum charge left.
        Assert.True(Is(p1, "JAir"));
        Assert.Equal(1, p1.jAirNum);
    }

    [Fact]
    public void F4_HitsDamageKnockBackAndSpecialHitsBounceOffWalls()
    {
        Duel(2.5f);
        Press("J");
        Engine.Run(0.2f);
        // One J takes foe from 300 hp (a whole fighter's hp, as F5 shows) to 260. That is 40
        // damage, which is why KnockOut sets 30 hp.
        Assert.Equal(260, foe.hp);
        Assert.True(Is(foe, "hurt"));
        Assert.Same(p1, foe.BeenAttackedChara);
        Assert.Equal(40, p1.fireMp);
        Assert.True(foe.transform.position.x > 3);
        // The hit effect pool hangs off the AtmAttacker found in the tree of the first pool-0
        // attacker, the one J fires.
        AtmAttacker slash = p1.attackerObjectPools[0].attackers[0].gameObject.GetComponentsInTree<AtmAttacker>()[0];
        Assert.Contains(slash.HitEffect.effects, e => e.gameObject.activeSelf);

        Engine.Run(1);
        // Near x = 35 the knockback of H carries foe into a wall within a second.
        p1.transform.position = new Vector3(35, 0, 0);
        foe.transform.position = new Vector3(37.5f, 0, 0);
        p1.fireMp = 60;
        Engine.Run(0.1f);
        Press("H");
        Until(() => foe.isBodyHitWall, 1);
        Assert.True(foe.specialHitEffects[0].gameObject.activeSelf);
        // The bounce shows as vx turning negative within half a second of the wall hit.
        Until(() => foe.vx < 0, 0.5f);
        Assert.Contains(foe.HitWallEffect.effects, e => e.gameObject.activeSelf);
        Engine.Run(1);
        // Expected hp: 260 - 120 - 120/25 = 260 - 120 - 4.8 = 135.2. This is H's 120 plus a 25th
        // of it from the wall, compared to 3 decimal places.
        Assert.Equal(260 - 120 - 120 / 25f, foe.hp, 3);
    }

    /// <summary>P1 knocks out the second player, who has 30 hp left.</summary>
    void KnockOut()
    {
        // 30 hp is less than the 40 a J deals (F4), so one J finishes the foe.
        foe.hp = 30;
        foe.transform.position = p1.transform.position + new Vector3(2.5f, 0, 0);
        // The fighters must face each other for p1's J to land.
        foe.direction1 = -1;
        p1.direction1 = 1;
        Engine.Frame();
        Press("J");
        Until(() => Is(foe, "die"));
    }

    [Fact]
    public void F5_KnockedOutFighterIsCountedOnceAndRespawnsWholeWhenWalkedInto()
    {
        Duel(2.5f, 0, 2);
        // Emptying foe's J charges lets the respawn check below show that charges come back at 3.
        foe.jNum = 0;
        KnockOut();
        // The death and kill are tallied on the control centers: deathNum on team 2's first and
        // killNum on team 1's first.
        Assert.Equal((1, 1), (game.CharaCenterInSceneTeam2[0].deathNum, game.CharaCenterInSceneTeam1[0].killNum));
        Assert.Contains(foe.deathSound, foe.AdManager.ad.oneShots);
        p1.transform.position = foe.transform.position - new Vector3(8, 0, 0);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Input.SetAxis("Horizontal", 0);
        // Walking at foe's fallen body for 1 s leaves p1 within 2.5 short of it, not past it.
        Assert.InRange(p1.transform.position.x, foe.transform.position.x - 2.5f, foe.transform.position.x);
        Engine.Run(1);
        Assert.True(Is(foe, "die"));
        // While p1 stands there, the reborn bar has grown to between half and 0.8 of its width.
        Assert.InRange(foe.RebornBar.localScale.x, 0.5f, 0.8f);
        Until(() => Is(foe, "idle"), 1.5f);
        // Respawn restores hp 300, mp 100 and all 3 J charges.
        Assert.Equal((300f, 100f, 3), (foe.hp, foe.mp, foe.jNum));
        Vector3 home = game.TheMapCtrl.CharaTeam2Pos.position;
        Assert.InRange(foe.transform.position.x, home.x - 4, home.x + 4);
        // Coming back does not add a second death.
        Assert.Equal(1, game.CharaCenterInSceneTeam2[0].deathNum);

        foe.transform.position = p1.transform.position + new Vector3(2.5f, 0, 0);
        p1.fireMp = 60;
        Engine.Run(0.1f);
        Press("H");
        Until(() => Is(foe, "getUp"));
        // In getUp foe is not yet protected. The protection comes within a second, with the sprite
        // at half alpha, and ends within another second, with alpha back to 1.
        Assert.False(foe.isProtect);
        Until(() => foe.isProtect, 1);
        Assert.Equal(0.5f, foe.CharaSpriteRenderer[0].material.color.a);
        Until(() => !foe.isProtect, 1);
        Assert.Equal(1f, foe.CharaSpriteRenderer[0].material.color.a);
    }

    [Fact]
    public void F6_DefeatBannerShowsBothFightersTheirTeamsAndTheStreak()
    {
        Duel(2.5f, 0, 1);
        KnockOut();
        DefeatInfoCtrl banner = Scenes.Camera.TheDefeatInfoCtrl;
        // The banner shows the killer's head icon on the left and the victim's on the right.
        Assert.Equal((p1.HeadIconImage.sprite, foe.HeadIconImage.sprite), (banner.KillCharaImg.sprite, banner.DeathCharaImg.sprite));
        // Team 1's color goes with the killer and team 2's with the victim.
        Assert.Equal(new Color(0f, 0.5f, 1f), banner.KillCharaTeamImg.color);
        Assert.Equal(new Color(1f, 0.25f, 0.25f), banner.DeathCharaTeamImg.color);
        // A first kill uses entry 0 of both the number and the state image pools.
        Assert.Same(banner.DefeatNumImgPool[0].sprite, banner.DefeatNumImg.sprite);
        Assert.Same(banner.DefeatStateImgPool[0].sprite, banner.DefeatStateImg.sprite);
        // The kill must give exactly one one-shot sound, clip 0.
        Assert.Equal(new[] { banner.TheAudioManager.adClip[0] }, banner.TheAudioManager.ad.oneShots);
    }

    [Fact]
    public void F7_ScoreboardCountsPerTeamAndShowsWhileTabIsHeld()
    {
        Duel(2.5f);
        KnockOut();
        // One more frame passes before the per-team sums are read.
        Engine.Frame();
        Assert.Equal((1, 0), (game.CharaInSceneTeam1KillNumSum, game.CharaInSceneTeam2KillNumSum));
        Assert.Equal(1, game.CharaInSceneTeam2DeathNum[0]);
        CameraFollow camera = Scenes.Camera;
        Input.Press("TAB");
        Engine.Run(0.05f);
        Assert.True(camera.TAB_UI.activeSelf);
        // The scoreboard texts mirror game's sums: team 1 kills 1, team 2's first death count 1,
        // team 2 kills 0.
        Assert.Equal(("1", "1", "0"), (camera.Team1KillNumSum.text, camera.Team2DeathNum[0].text, camera.Team2KillNumSum.text));
        Assert.Same(p1.HeadIconImage.sprite, camera.Team1HeadIcon[0].sprite);
        Input.Release("TAB");
        Engine.Run(0.05f);
        Assert.False(camera.TAB_UI.activeSelf);
        // DoButtonTAB(true) opens the scoreboard as holding TAB does.
        camera.DoButtonTAB(true);
        Engine.Run(0.05f);
        Assert.True(camera.TAB_UI.activeSelf);
    }

    [Fact]
    public void BeenHurt_ShieldAbsorbsOrBreaksAndStaminaGuards()
    {
        Duel(20);
        foe.superShield = 100;
        foe.BeenHurt(10, 50, 0, 1, 0.3f, 20, 0, 0, 5, 0, 0, 0.2f);
        // superShield 100 takes the 50 and keeps 50, hp loses only the 10, and foe stays idle
        // while the defend effect plays.
        Assert.Equal((50f, 290f), (foe.superShield, foe.hp));
        Assert.True(Is(foe, "idle"));
        Assert.Contains(foe.DefendEffect.effects, e => e.gameObject.activeSelf);
        foe.tmpShield = 30;
        foe.superShield = 100;
        foe.BeenHurt(10, 50, 0, 1, 0.3f, 20, 0, 0, 5, 0, 0, 0.2f);
        // tmpShield is used up first: 30 of the 50 goes there and the other 20 to superShield (100
        // to 80). hp again loses 10.
        Assert.Equal((0f, 80f, 280f), (foe.tmpShield, foe.superShield, foe.hp));
        foe.superShield = 20;
        foe.BeenHurt(10, 50, 0, 1, 0.3f, 20, 0, 0, 5, 0, 0, 0.2f);
        // A superShield of 20 cannot hold 50, so it breaks to 0, hp drops by 30 and foe is
        // stunned.
        Assert.Equal((0f, 250f), (foe.superShield, foe.hp));
        Assert.True(Is(foe, "hurt"));

        Until(() => Is(foe, "idle"));
        foe.RecoverAllStamina();
        // With full stamina, a hit whose first argument is 0 leaves foe idle.
        foe.BeenHurt(0, 10, 0, 1, 0.3f, 20, 0, 0, 5, 0, 0, 0.2f);
        Assert.True(Is(foe, "idle"));
        Press("JP2");
        foe.BeenHurt(150, 10, 0, 1, 0.3f, 20, 0, 0, 5, 0, 0, 0.2f);
        // The first 150 hit during J leaves foe in J. The second one stuns it.
        Assert.True(Is(foe, "J"));
        foe.BeenHurt(150, 10, 0, 1, 0.3f, 20, 0, 0, 5, 0, 0, 0.2f);
        Assert.True(Is(foe, "hurt"));
    }

    [Fact]
    public void BeenHurt_HurtTypesPickTheStunState()
    {
        Duel(20);
        // Each call starts from the state the previous one left, so the order of the calls below
        // decides every expected state.
        void Hurt(int hurtType, float hitY, float hitZ, string expected)
        {
            // The fourth argument is the hurt type, the seventh hitY and the eighth hitZ.
            foe.BeenHurt(500, 1, 0, hurtType, 0.3f, 10, hitY, hitZ, 0, 0, 0, 0);
            Assert.True(Is(foe, expected), expected);
        }
        Hurt(1, 0, 0, "hurt");
        Hurt(2, 0, 0, "hurtFly1");
        Hurt(1, 0, -20, "hittenDown");
        Hurt(3, 0, 0, "hurtFly2");
        Hurt(2, -20, 0, "hittenDown");
        float vx = foe.vx;
        Hurt(0, 0, 0, "hittenDown");
        // Hurt type 0 adds direction1 times the sixth argument (10) to vx.
        Assert.Equal(vx + foe.direction1 * 10, foe.vx);
        Hurt(1, 0, 0, "hurtFly1");
        // The type-1 hit on a downed foe gives hurtFly1 and sets vz to 20.
        Assert.Equal(20, foe.vz);
    }

    [Fact]
    public void Charges_RefillOnCooldownAndUnlimitedFireSpendsNone()
    {
        Duel(35);
        Press("L");
        Engine.Run(0.45f);
        Press("L");
        Engine.Run(0.45f);
        // Two L casts 0.45 s apart use up both charges, so the third press starts nothing.
        Press("L");
        Assert.False(Is(p1, "L"));
        Assert.Equal(0, p1.lNum);
        Assert.InRange(p1.mp, 80, 85);
        Until(() => p1.lNum == 1, 2.5f);

        // The unlimited-fire setting needs a frame to reach p1 (S5 shows the same).
        game.SwitchCDSet();
        Engine.Frame();
        float mp = p1.mp;
        for (int i = 0; i < 3; i++)
        {
            Press("L");
            Assert.True(Is(p1, "L"));
            Engine.Run(0.45f);
        }
        // Three casts in a row leave both the L charges and the mp untouched.
        Assert.Equal((1, mp), (p1.lNum, p1.mp));
    }

    [Fact]
    public void Death_IsCountedOnceAndAFighterAtZeroHpFalls()
    {
        Duel(2.5f);
        KnockOut();
        for (int i = 0; i < 3; i++)
        {
            Press("J");
            Engine.Run(0.4f);
        }
        // Three more hits on the dead foe add no death or kill.
        Assert.Equal((1, 1), (game.CharaCenterInSceneTeam2[0].deathNum, game.CharaCenterInSceneTeam1[0].killNum));

        p1.hp = 0;
        Engine.Frame();
        // Setting hp to 0 directly knocks p1 into hurtFly2 within one frame and then down.
        Assert.True(Is(p1, "hurtFly2"));
        Until(() => Is(p1, "die"));
        // killNum + 1 equal to 1 means team 2's kill count stayed 0: a death with no attack behind
        // it credits nobody.
        Assert.Equal((1, 1), (game.CharaCenterInSceneTeam1[0].deathNum, game.CharaCenterInSceneTeam2[0].killNum + 1));
    }

    [Fact]
    public void Banner_CountsAStreakAndMarksRevenge()
    {
        Duel(2.5f, 0, 1);
        DefeatInfoCtrl banner = Scenes.Camera.TheDefeatInfoCtrl;
        KnockOut();
        // The wait allows up to 4 s for foe to come back before the second knockout.
        Until(() => Is(foe, "idle"), 4);
        KnockOut();
        // Two kills in a row make a streak of 2 and use entry 1 of the number pool.
        Assert.Equal(2, banner.DefeatNum);
        Assert.Same(banner.DefeatNumImgPool[1].sprite, banner.DefeatNumImg.sprite);

        Until(() => Is(foe, "idle"), 4);
        p1.hp = 30;
        p1.transform.position = foe.transform.position + new Vector3(2.5f, 0, 0);
        p1.direction1 = -1;
        foe.direction1 = 1;
        Engine.Frame();
        Press("JP2");
        Until(() => Is(p1, "die"));
        // Foe's kill of p1 restarts the count at 1 and uses state image 1 and clip 1, as the name
        // of this test says, the revenge mark.
        Assert.Equal(1, banner.DefeatNum);
        Assert.Same(banner.DefeatStateImgPool[1].sprite, banner.DefeatStateImg.sprite);
        Assert.Equal(banner.TheAudioManager.adClip[1], banner.TheAudioManager.ad.oneShots.Last());
    }

    [Fact]
    public void Attackers_BoltsBreakGrabsPullAndOrbitsFollow()
    {
        Duel(10);
        Press("LP2");
        Attacker bolt = foe.attackerObjectPools[1].attackers[0];
        // The foe's bolt is first allowed to fly past x = 7 toward p1 before p1's J meets it.
        Until(() => bolt.gameObject.activeSelf && bolt.transform.position.x < 7);
        Press("J");
        // The broken bolt first fades, then deactivates, each within half a second.
        Until(() => bolt.TheFire.isFade, 0.5f);
        Until(() => !bolt.gameObject.activeSelf, 0.5f);

        Engine.Run(1);
        foe.transform.position = new Vector3(6, 0, 0);
        Press("U");
        Attacker rush = p1.attackerObjectPools[2].attackers[0];
        Until(() => rush.myAnim.GetCurrentAnimatorStateInfo(0).IsName("hold"), 1);
        Engine.Run(0.2f);
        // During hold, foe's first body point is dragged to within 0.5 of the rush attacker.
        Assert.InRange(foe.bdPos[0].position.x - rush.transform.position.x, -0.5f, 0.5f);

        Engine.Run(1);
        Press("I");
        Attacker orbit = p1.attackerObjectPools[3].attackers[0];
        Input.SetAxis("Vertical", 1);
        Engine.Run(0.5f);
        // While p1 runs up, the orbit keeps 1.5 to 2.5 ahead in x and level in y with it.
        Assert.InRange(orbit.transform.position.x - p1.transform.position.x, 1.5f, 2.5f);
        Assert.InRange(orbit.transform.position.y - p1.transform.position.y, -0.5f, 0.5f);
    }

    [Fact]
    public void Contact_SpikesHurtAndAnEnemyInFrontDuringISetsOffTheCounter()
    {
        Duel(6, 0, 2);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.3f);
        Assert.False(Is(foe, "Counter"));
        Press("IP2");
        Until(() => Is(foe, "Counter"), 1);
        Until(() => p1.hp < 300, 1);
        // The spikes hurt p1, who records foe as its attacker.
        Assert.Same(foe, p1.BeenAttackedChara);
    }
}
