/*
 * Assembles three fighter prefabs in code. Root makes an inactive CharaCtrlCenter. Form then hangs
 * a wired CharaCtrl under it, with body parts, icons, default stats, effect and attacker pools,
 * special-hit flashes, AI trigger boxes and an animator, and each public builder adds its own
 * states and tweaks before listing its forms in MainChara. The animator's clips drive a form
 * through named events: skill clips spend charges and mana, call AddAttacker with a pool number
 * and go back to idle. Attacker pools take a callback that builds each pooled copy's hit box,
 * projectile, grab or follower parts.
 */
using System;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The fighter prefabs, kept inactive as GameCtrl expects. A root CharaCtrlCenter holds the forms,
/// all active, as GameCtrl picks one and the others switch themselves off; a form is a CharaCtrl
/// whose animator clips call its methods by name as the engine's animation events would, with its
/// own attacker and effect pools beside it under the root.
/// </summary>
public static class Fighters
{
    // Ground and air skills shared by the forms; a form adds or replaces states.
    static readonly (string, AnimationClip)[] Common =
    {
        ("run", Clip(0.4f, "0:DoRunEffect", true)),
        ("runStop", Clip(0.1f, "0.1:GotoIdle")),
        ("jumpStop", Clip(0.1f, "0.1:GotoIdle")),
        ("Dash", Clip(0.3f, "0:DashNumSubtract:1 0:SetFlipAble:0 0:MoveXYByDirections0:40 0.3:GotoIdle")),
        ("HurtDash", Clip(0.3f, "0:DashNumSubtract:0 0:MoveXYByDirections1:-30 0.3:GotoIdle")),
        ("lieDown", Clip(0.8f, "0.8:GotoIdle")),
        ("getUp", Clip(0.4f, "0.4:GotoIdle")),
        ("J", Clip(0.35f, "0:JNumSubtract:1 0.05:AddAttacker:0 0.05:AddEffectRandomRotate:0 0.05:MoveX:6 0.25:SetJ:JCombo 0.35:GotoIdle")),
        ("JCombo", Clip(0.35f, "0:JNumSubtract:1 0.05:AddAttacker:0 0.05:MoveX:8 0.35:GotoIdle")),
        ("L", Clip(0.4f, "0:LNumSubtract:1 0:AddMp:-10 0:ImmediateStopMoveXY 0.1:AddAttacker:1 0.3:SetL:LCombo 0.4:GotoIdle")),
        ("LCombo", Clip(0.4f, "0:LNumSubtract:1 0:AddMp:-10 0.1:AddAttacker:1 0.4:GotoIdle")),
        ("U", Clip(0.5f, "0:UNumSubtract:1 0:AddMp:-20 0:CanFreeMoveY:5 0.1:AddAttacker:2 0.5:GotoIdle")),
        ("I", Clip(0.5f, "0:INumSubtract:1 0:AddMp:-20 0:ImmediateStopMoveXY 0.1:AddAttacker:3 0.5:GotoIdle")),
        ("H", Clip(0.8f, "0:HNumSubtract:1 0:PlayAudioClip:0 0:AddMp:-30 0:AddFireMp:-50 0:GenerateTmpShield:50 0.2:AddAttacker:4 0.2:AddEffect:0 0.2:DoImpulse:1 0.8:GotoIdle")),
        ("JAir", Clip(0.3f, "0:JAirNumSubtract:1 0.05:AddAttacker:0 0.2:SetJAir:JAirCombo 0.3:GotoIdle")),
        ("JAirCombo", Clip(0.3f, "0:JAirNumSubtract:1 0:MoveZ:10 0.05:AddAttacker:0 0.3:GotoIdle")),
        ("LAir", Clip(0.4f, "0:LAirNumSubtract:1 0:AddMp:-10 0.1:AddAttacker:1 0.4:GotoIdle")),
        ("UAir", Clip(0.4f, "0:UAirNumSubtract:1 0:AddMp:-20 0:MoveZ:-60 0:AddAttacker:5 0.4:GotoIdle")),
        ("IAir", Clip(0.4f, "0:IAirNumSubtract:1 0:AddMp:-20 0.1:AddAttacker:3 0.4:GotoIdle")),
        ("HAir", Clip(0.6f, "0:HAirNumSubtract:1 0:AddMp:-30 0:AddFireMp:-50 0.2:AddAttacker:4 0.2:DoImpulse:1 0.6:GotoIdle")),
    };

    /// <summary>
    /// These are the shared opening events of a P skill, and the trailing space lets a form append
    /// its own events straight after. Shifter's beast writes its P cost out without the AddFireMp
    /// event, just as its pFireMp is set to 0.
    /// </summary>
    const string PCost = "0:PNumSubtract:1 0:AddMp:-30 0:AddFireMp:-80 ";

    /// <summary>Two forms: P changes into the other one.</summary>
    public static GameObject Shifter()
    {
        CharaCtrlCenter center = Root("Shifter");
        // The human is listed first in MainChara and the beast second. Each P clip ends in
        // ChangeCharaState with the other form's position in that array: 1 from the human, 0 from
        // the beast.
        CharaCtrl human = Form(center, "Shifter", ("P", Clip(0.3f, PCost + "0.3:ChangeCharaState:1")));
        CharaCtrl beast = Form(center, "ShifterBeast", ("P", Clip(0.3f, "0:PNumSubtract:1 0:AddMp:-30 0.3:ChangeCharaState:0")));
        // These lines run after Form, so they override the defaults from Stats. The beast has 400
        // hp against 300 and a ground speed of 14 against 10, but its mp and fire mp caps are 60
        // against 100.
        beast.pFireMp = 0;
        beast.maxHp = 400;
        beast.maxMp = 60;
        beast.maxFireMp = 60;
        beast.CharaSpeedX = 14;
        center.MainChara = new[] { human.gameObject, beast.gameObject };
        return center.gameObject;
    }

    /// <summary>J rotates through three strikes; P and IAir teleport.</summary>
    public static GameObject Ringmaster()
    {
        CharaCtrlCenter center = Root("Ringmaster");
        // This J replaces the common J with a 0.01 s clip whose only event is
        // LunHuan_J_GotoAndPlay. J1, J2 and J3 pass LunHuan_SetJ the index of the next name in
        // J_name: 1, 2, then back to 0. J3 spawns from pool 4, the Heavy pool that H uses, instead
        // of pool 0.
        CharaCtrl form = Form(center, "Ringmaster",
            ("J", Clip(0.01f, "0:LunHuan_J_GotoAndPlay")),
            ("J1", Clip(0.3f, "0:JNumSubtract:1 0:LunHuan_SetJ:1 0.05:AddAttacker:0 0.3:GotoIdle")),
            ("J2", Clip(0.3f, "0:JNumSubtract:1 0:LunHuan_SetJ:2 0.05:AddAttacker:0 0.3:GotoIdle")),
            ("J3", Clip(0.5f, "0:JNumSubtract:1 0:LunHuan_SetJ:0 0.1:AddAttacker:4 0.5:GotoIdle")),
            ("P", Clip(0.6f, PCost + "0.1:TPMoveToTarget 0.15:AddAttacker:4 0.6:GotoIdle")),
            ("IAir", Clip(0.4f, "0:IAirNumSubtract:1 0:AddMp:-20 0:TPMovePos 0.1:AddAttacker:0 0.4:GotoIdle")));
        CharaCtrl_SkillLunHuan rotation = form.gameObject.AddComponent<CharaCtrl_SkillLunHuan>();
        rotation.Ctrl = form;
        rotation.J_name = new[] { "J1", "J2", "J3" };
        // The three J icons are made under the existing J icon, and imageJ then points at the
        // first of them.
        rotation.J_Sprite = Imgs("J", form.imageJ.transform, 3);
        form.imageJ = rotation.J_Sprite[0];
        center.MainChara = new[] { form.gameObject };
        return center.gameObject;
    }

    /// <summary>Spikes hurt on contact, and an enemy stepping in front during I sets off a counter.</summary>
    public static GameObject Spiker()
    {
        CharaCtrlCenter center = Root("Spiker");
        CharaCtrl form = Form(center, "Spiker",
            ("I", Clip(0.4f, "0:INumSubtract:1 0:AddMp:-20 0:ImmediateStopMoveXY 0:AddAttacker:6 0.4:GotoIdle")),
            ("Counter", Clip(0.4f, "0.05:AddAttacker:0 0.4:GotoIdle")),
            ("P", Clip(0.4f, PCost + "0:GenerateSuperShield:150 0.4:GotoIdle")));
        // This is heavier than the default weight of 10 from Stats.
        form.weight = 14;
        // The spikes hit box sits on the form's own CharaPart. Strike's AtmChara branch then ties
        // it to the form and to the form's bdPos points.
        AtmChara spikes = Add<AtmChara>("Spikes", form.CharaPart.transform);
        Strike(spikes, form, 15, 10, 0, 0, 0.2f, 10, 0, 0);
        Box(spikes.gameObject, 2.4f, 4.4f, 0, 2, null);
        // The counter's sense lives only as long as the stance of I: a pooled attacker.
        AttackerObjectPool sense = Attackers(center.transform, "SpikerSense", form, form.bdPos[0], form.bdPos[1], 1, a =>
        {
            // The sense names Counter, a state in the form's own clips, and its ParentCharaCtrl is
            // the form. The Rush pool's Hold box instead names the attacker's own hold state.
            AtmSetAttackToPlayChara counter = Add<AtmSetAttackToPlayChara>("CounterSense", a.AttackerCharaPart.transform);
            counter.ParentCharaCtrl = form;
            counter.tmpAttackPos = new[] { a.AttackerGroundPart.transform };
            counter.setAttackToPlay = "Counter";
            counter.scopeUp = counter.scopeDown = 2;
            // With width 3 and x offset 2.5, the box spans from 1 to 4 units in front of the
            // sense's origin.
            Box(counter.gameObject, 3, 4, 2.5f, 2, null);
            Anim(a.gameObject, "sense", ("sense", Clip(0.4f, "0.4:End")));
        });
        form.attackerObjectPools = form.attackerObjectPools.Append(sense).ToArray();
        center.MainChara = new[] { form.gameObject };
        return center.gameObject;
    }

    /// <summary>
    /// The root is made inactive before Engine.MakePrefab and before any form is added, so
    /// everything built under it stays out of the active hierarchy until the root is activated. The
    /// three Target arrays start as three zeroes each.
    /// </summary>
    static CharaCtrlCenter Root(string name)
    {
        CharaCtrlCenter center = Add<CharaCtrlCenter>(name, null);
        center.gameObject.SetActive(false);
        Engine.MakePrefab(center.gameObject);
        center.limitPosZ = 60;
        center.MpSet = true;
        center.TargetCharaPos = new float[3];
        center.TargetTowerPos = new float[3];
        center.TargetMapPos = new float[3];
        return center;
    }

    static CharaCtrl Form(CharaCtrlCenter center, string name, params (string, AnimationClip)[] own)
    {
        GameObject go = Obj(name, center.transform);
        CharaCtrl c = go.AddComponent<CharaCtrl>();
        c.ParentCharaCtrlCenter = center;
        c.CharaName = name;
        c.CharaDengJi = 1;
        c.direction1 = 1;
        c.flipAble = 1;
        // The rigidbody, audio and impulse components sit on the form object itself. The impulse
        // array has two sources, and the H and HAir clips pass 1 to DoImpulse, the second
        // position.
        c.myRigidbody = go.AddComponent<Rigidbody2D>();
        c.AdManager = go.AddComponent<AudioManager>();
        c.AdManager.ad = go.AddComponent<AudioSource>();
        c.AdManager.adClip = new[] { Sound(name + "Voice") };
        c.hurtSound1 = Sound("Hurt1");
        c.hurtSound2 = Sound("Hurt2");
        c.deathSound = Sound("Death");
        c.impulse = new[] { go.AddComponent<CinemachineImpulseSource>(), go.AddComponent<CinemachineImpulseSource>() };

        // Marker pairs below list the ground-level point first and the height point second, as
        // bdPos and TPTransform do. Ground points hang under GroundPart and height points under
        // CharaPart.
        c.CharaPart = Obj("CharaPart", go.transform);
        c.GroundPart = Obj("GroundPart", go.transform);
        Transform part = c.CharaPart.transform;
        Transform ground = c.GroundPart.transform;
        c.Campos = Obj("Campos", go.transform, 0, 2).transform;
        c.bdPos = new[] { Obj("BdGround", ground).transform, Obj("BdHeight", part).transform };
        c.TouchFloorPos = Obj("TouchFloor", part).transform;
        // The teleport ground marker sits 6 units ahead on x.
        c.TPTransform = new[] { Obj("TPGround", ground, 6, 0).transform, Obj("TPHeight", part).transform };
        SpriteRenderer sprite = Add<SpriteRenderer>("Sprite", part);
        sprite.sprite = Art(name);
        CharaSpriteLayer layer = sprite.gameObject.AddComponent<CharaSpriteLayer>();
        layer.baseTrans = go.transform;
        layer.order = 100;
        c.CharaSpriteRenderer = new[] { sprite };
        bdChara body = Add<bdChara>("Body", part);
        body.ParentCharaCtrl = c;
        body.scopeUp = body.scopeDown = 2;
        // Body is 2 by 4 with a y offset of 2, so it spans from 0 to 4 above the part's origin.
        // Exist, below, is a 2 by 1 footprint centred at ground level. Each carries its own tag.
        Box(body.gameObject, 2, 4, 0, 2, "bdChara");
        existChara exist = Add<existChara>("Exist", ground);
        exist.ParentCharaCtrl = c;
        Box(exist.gameObject, 2, 1, 0, 0, "existChara");
        c.HpBar = Obj("HpBar", part, 0, 5).transform;
        c.HpBarSprite = c.HpBar.gameObject.AddComponent<SpriteRenderer>();
        c.StaminaBar = Obj("StaminaBar", part, 0, 4.7f).transform;
        c.RebornBar = Obj("RebornBar", part, 0, 4.4f).transform;
        c.TeamSignSprite = Add<SpriteRenderer>("TeamSign", ground);
        c.charaGroundSpriteRenderer = Add<SpriteRenderer>("Shadow", ground);

        Transform icons = Ui("Icons", go.transform).transform;
        c.HeadIconImage = Img(name + "Head", icons);
        foreach (string skill in new[] { "Dash", "J", "K", "L", "U", "I", "H", "P", "JAir", "LAir", "UAir", "IAir", "HAir" })
        {
            // Each skill name becomes a field name by reflection, "image" plus the name (for
            // example imageJAir), and gets its own blank icon named after the form and the skill.
            typeof(CharaCtrl).GetField("image" + skill).SetValue(c, Img(name + skill, icons));
        }
        // Stats runs inside Form, so any values a public builder sets after Form returns take
        // precedence.
        Stats(c);

        // Spawn markers: a ground point and a height point one step ahead of the fighter.
        Transform aheadGround = Obj("AheadGround", ground, 1.5f, 0).transform;
        Transform aheadHeight = Obj("AheadHeight", part, 1.5f, 0).transform;
        // Chest is 1.5 ahead and 2 up on the height part. It is paired with aheadGround for the
        // Burst effects and the Bolt attackers.
        Transform chest = Obj("Chest", part, 1.5f, 2).transform;
        Transform root = center.transform;
        // Every pool is created under the root rather than under the form, so a root with several
        // forms holds all of their pools side by side. Only the heavy floor hit and the wall hit
        // add a DoImpulse:0 event to their clip.
        c.runEffect = Effects(root, name + "Run", ground, part, "");
        c.jumpEffect = Effects(root, name + "Jump", ground, part, "");
        c.jumpStopEffect = Effects(root, name + "Land", ground, part, "");
        c.HitFloor1Effect = Effects(root, name + "HitFloor1", ground, part, "");
        c.HitFloor2Effect = Effects(root, name + "HitFloor2", ground, part, "");
        c.HitFloorHeavyEffect = Effects(root, name + "HitFloorHeavy", ground, part, "0:DoImpulse:0");
        c.HitWallEffect = Effects(root, name + "HitWall", ground, part, "0:DoImpulse:0");
        c.DefendEffect = Effects(root, name + "Defend", ground, part, "");
        // Burst is the only entry of effectObjectPools, at position 0, the number the H clip
        // passes to AddEffect.
        c.effectObjectPools = new[] { Effects(root, name + "Burst", aheadGround, chest, "") };
        // Sparks stays out of effectObjectPools. It is reached only through the HitEffect of the
        // hit boxes below, so it has to exist before the attacker pools are built.
        EffectObjectPool sparks = Effects(root, name + "Spark", ground, part, "");

        c.attackerObjectPools = new[]
        {
            Attackers(root, name + "Slash", c, aheadGround, aheadHeight, 3, a =>
            {
                // Strike gets a null owner because an AtmAttacker box takes its attacker through
                // ParentAttacker, which Hit sets. Only Strike's AtmChara branch reads the owner.
                Strike(Hit(a, 3, 3, 0, 2, sparks), null, 40, 30, 0, 1, 0.3f, 20, 0, 0);
                Anim(a.gameObject, "attack", ("attack", Clip(0.2f, "0.2:End")));
            }),
            Attackers(root, name + "Bolt", c, aheadGround, chest, 3, a =>
            {
                // Bolt can itself be hit: the Fire and its bdFire shell give it 30 hp. Its fly
                // clip moves it with MoveX:30 for 1.2 s and then ends, while its fade state ends
                // after 0.1 s.
                Strike(Hit(a, 2, 2, 0, 1, sparks), null, 30, 20, 2, 2, 0.3f, 25, 0, 10);
                Fire fire = a.gameObject.AddComponent<Fire>();
                fire.TheAttacker = a;
                a.TheFire = fire;
                fire.maxHp = 30;
                fire.FirePart = a.AttackerCharaPart;
                fire.bdPos = new[] { a.AttackerGroundPart.transform, a.AttackerCharaPart.transform };
                bdFire shell = Add<bdFire>("Shell", a.AttackerCharaPart.transform);
                shell.ParentFireCtrl = fire;
                shell.scopeUp = shell.scopeDown = 2;
                Box(shell.gameObject, 2, 2, 0, 1, "bdFire");
                Anim(a.gameObject, "fly", ("fly", Clip(1.2f, "0:MoveX:30 1.2:End")), ("fade", Clip(0.1f, "0.1:End")));
            }),
            Attackers(root, name + "Rush", c, aheadGround, aheadHeight, 2, a =>
            {
                AtmAttacker grab = Hit(a, 2, 3, 0, 2, sparks);
                Strike(grab, null, 25, 20, 0, 1, 0.4f, 10, 0, 0);
                // The grab catches at speed 20. Its Hold box names the attacker's own hold state,
                // whose clip sets MoveX:0 and ends after 0.4 s.
                grab.isCatching = true;
                grab.CatchingSpeed = 20;
                AtmSetAttackToPlayAttacker hold = Add<AtmSetAttackToPlayAttacker>("Hold", a.AttackerCharaPart.transform);
                hold.ParentAttackerCtrl = a;
                hold.tmpAttackPos = new[] { a.AttackerGroundPart.transform };
                hold.setAttackToPlay = "hold";
                hold.scopeUp = hold.scopeDown = 2;
                Box(hold.gameObject, 2, 3, 0, 2, null);
                Anim(a.gameObject, "rush", ("rush", Clip(0.6f, "0:MoveX:40 0.6:End")), ("hold", Clip(0.4f, "0:MoveX:0 0.4:End")));
            }),
            Attackers(root, name + "Orbit", c, aheadGround, aheadHeight, 2, a =>
            {
                Strike(Hit(a, 2, 2, 0, 1, sparks), null, 20, 10, 0, 0, 0.2f, 8, 0, 5);
                // Orbit follows its own fighter unattached, 2 units ahead on x. Dive, below, is
                // attached instead.
                Follow(a, c, false);
                Anim(a.gameObject, "spin", ("spin", Clip(1.5f, "1.5:End")));
            }),
            Attackers(root, name + "Heavy", c, aheadGround, aheadHeight, 2, a =>
            {
                AtmAttacker hit = Hit(a, 4, 4, 0.5f, 2, sparks);
                Strike(hit, null, 120, 150, 1, 2, 0.5f, 85, 0, 30);
                // This impulse source sits on the hit box itself, apart from the attacker's own.
                // Heavy carries the largest numbers here: 120 damage and 150 break.
                hit.gameObject.AddComponent<CinemachineImpulseSource>();
                Anim(a.gameObject, "attack", ("attack", Clip(0.2f, "0.2:End")));
            }),
            Attackers(root, name + "Dive", c, aheadGround, aheadHeight, 2, a =>
            {
                // Dive is the only pool with a negative hitZ, -60, and it rides attached under its
                // owner through Follow.
                Strike(Hit(a, 3, 3, 0, 0, sparks), null, 50, 60, 3, 3, 0.4f, 10, 0, -60);
                Follow(a, c, true);
                Anim(a.gameObject, "dive", ("dive", Clip(0.4f, "0.4:End")));
            }),
        };

        c.specialHitEffects = new SpecialHitEffect[3];
        string[] channel = { "R", "B", "A" };
        for (int i = 0; i < 3; i++)
        {
            SpecialHitEffect effect = Add<SpecialHitEffect>("SpecialHit" + channel[i], go.transform);
            // The flash is made inactive straight after creation, because Add builds objects
            // active.
            effect.gameObject.SetActive(false);
            effect.ParentCharaCtrl = c;
            effect.CharaSprite = sprite;
            string set = "changeParentColor" + channel[i];
            // For channel R the events read "0:changeParentColorR:0.5 0.2:TakeDamage
            // 0.5:changeParentColorR:1 0.5:End". The colour call gets 0.5 at the start and 1 at
            // 0.5 s, with TakeDamage at 0.2 s in between.
            effect.anim = Anim(effect.gameObject, "flash", ("flash", Clip(0.5f, "0:" + set + ":0.5 0.2:TakeDamage 0.5:" + set + ":1 0.5:End")));
            c.specialHitEffects[i] = effect;
        }

        AISightChara sight = Add<AISightChara>("AISight", ground);
        sight.ParentCharaCtrl = c;
        // The sight box is 30 wide and 16 deep, centred on the ground point.
        Box(sight.gameObject, 30, 16, 0, 0, null);
        foreach ((string skill, float reach) in new[] { ("J", 4f), ("L", 16f), ("U", 8f), ("H", 5f) })
        {
            AtmAIChara ai = Add<AtmAIChara>("AI" + skill, part);
            ai.ParentCharaCtrl = c;
            ai.tmpAttackPos = new[] { aheadGround };
            ai.skill = skill;
            ai.scopeUp = ai.scopeDown = 2;
            // Each AI box starts at the fighter's point and reaches forward: its width is the
            // reach and its centre is at reach / 2. L's 16 therefore covers 0 to 16 ahead, and J's
            // 4 covers 0 to 4.
            Box(ai.gameObject, reach, 4, reach / 2, 2, null);
        }

        // A form's own states come last and replace the common ones of the same name.
        (string, AnimationClip)[] states = new (string, AnimationClip)[Common.Length + own.Length];
        Common.CopyTo(states, 0);
        // Because Anim writes the states in sequence, copying own after Common is what lets a form
        // override a common state. Spiker's I, for example, spawns from pool 6 instead of 3, and
        // Shifter's P adds a state that Common lacks.
        own.CopyTo(states, Common.Length);
        // No clip is listed under idle. It is passed only as the controller's default state name.
        c.myAnim = Anim(go, "idle", states);
        return c;
    }

    /// <summary>
    /// Every mana cost here matches the AddMp or AddFireMp event in the matching clip. lMp 10
    /// matches L's AddMp:-10, hFireMp 50 matches H's AddFireMp:-50, and pMp 30 and pFireMp 80 match
    /// PCost.
    /// </summary>
    static void Stats(CharaCtrl c)
    {
        c.CamDis = 10;
        c.CamOffsetX = 3;
        c.CamOffsetY = 2;
        c.CharaSpeedX = 10;
        c.CharaAirSpeedX = 8;
        c.CharaSpeedY = 6;
        c.CharaAirSpeedY = 5;
        c.jumpSpeed = 40;
        c.gravity = 120;
        c.maxHp = 300;
        c.maxMp = 100;
        c.mpRecoverRate = 5;
        c.maxFireMp = 100;
        c.maxStamina = 200;
        c.weight = 10;
        c.deathDetection = true;
        c.deathCD = 3;
        c.maxDashNum = 2;
        c.dashCD = 1.5f;
        c.maxJNum = 3;
        c.jCD = 0.5f;
        c.maxLNum = 2;
        c.lCD = 2;
        c.lMp = 10;
        c.maxUNum = c.maxINum = c.maxHNum = c.maxPNum = 1;
        c.uCD = 4;
        c.uMp = 20;
        c.iCD = 5;
        c.iMp = 20;
        c.hCD = 8;
        c.hMp = 30;
        c.hFireMp = 50;
        c.pCD = 4;
        c.pMp = 30;
        c.pFireMp = 80;
        c.maxJAirNum = 2;
        c.jAirCD = 1;
        c.maxLAirNum = c.maxUAirNum = c.maxIAirNum = c.maxHAirNum = 1;
        c.lAirCD = 2;
        c.lAirMp = 10;
        c.uAirCD = 4;
        c.uAirMp = 20;
        c.iAirCD = 5;
        c.iAirMp = 20;
        c.hAirCD = 8;
        c.hAirMp = 30;
        c.hAirFireMp = 50;
    }

    /// <summary>
    /// Each pool holds two inactive copies with a 0.3 s play clip that ends in End, and the events
    /// string is put in front of that End. An empty string gives " 0.3:End", which Clip reads as
    /// one event. "0:DoImpulse:0" adds an event at the start that passes 0, the position of each
    /// copy's only impulse source.
    /// </summary>
    static EffectObjectPool Effects(Transform root, string name, Transform ground, Transform height, string events)
    {
        EffectObjectPool pool = Add<EffectObjectPool>(name, root);
        pool.EffectPos = new[] { ground, height };
        pool.effects = new EffectCtrl[2];
        pool.effectsNum = 2;
        for (int i = 0; i < 2; i++)
        {
            EffectCtrl effect = Obj(name + i, pool.transform, 0, 0, false).AddComponent<EffectCtrl>();
            effect.MainEffectPart = Add<SpriteRenderer>("Part", effect.transform).gameObject;
            effect.impulse = new[] { effect.gameObject.AddComponent<CinemachineImpulseSource>() };
            Anim(effect.gameObject, "play", ("play", Clip(0.3f, events + " 0.3:End")));
            pool.effects[i] = effect;
        }
        return pool;
    }

    static AttackerObjectPool Attackers(Transform root, string name, CharaCtrl owner, Transform ground, Transform height, int count, Action<Attacker> make)
    {
        AttackerObjectPool pool = Add<AttackerObjectPool>(name, root);
        pool.AttackerPos = new[] { ground, height };
        pool.attackers = new Attacker[count];
        pool.attackersNum = count;
        pool.ParentCharaCtrl = owner;
        for (int i = 0; i < count; i++)
        {
            Attacker a = Obj(name + i, pool.transform, 0, 0, false).AddComponent<Attacker>();
            a.ParentCharaCtrl = owner;
            // The main part and the chara part are the same object.
            a.MainAttackerPart = a.AttackerCharaPart = Obj("Part", a.transform);
            a.AttackerGroundPart = Obj("Ground", a.transform);
            a.weight = 10;
            a.direction1 = 1;
            make(a);
            // myAnim is read after make because every callback here adds the Animator through
            // Anim.
            a.myAnim = a.GetComponent<Animator>();
            pool.attackers[i] = a;
        }
        return pool;
    }

    static AtmAttacker Hit(Attacker a, float width, float height, float offsetX, float offsetY, EffectObjectPool sparks)
    {
        AtmAttacker hit = Add<AtmAttacker>("Hit", a.AttackerCharaPart.transform);
        hit.ParentAttacker = a;
        hit.tmpAttackPos = new[] { a.AttackerGroundPart.transform, a.AttackerCharaPart.transform };
        // CatchPos shares the same array object as tmpAttackPos.
        hit.CatchPos = hit.tmpAttackPos;
        hit.HitEffect = sparks;
        Box(hit.gameObject, width, height, offsetX, offsetY, null);
        return hit;
    }

    /// <summary>Sets a hit box's numbers, an AtmAttacker's or an AtmChara's.</summary>
    static void Strike(MonoBehaviour box, CharaCtrl owner, float damage, float breakDefence, int hitType, int hurtType, float hurtTime, float hitX, float hitY, float hitZ)
    {
        // Fields are set by name through reflection, so one table serves both component types.
        // Break values are a quarter of the hit values: Heavy's hitX of 85 gives a breakX of
        // 21.25, and Dive's hitZ of -60 gives a breakZ of -15. Each boxed value has to be
        // assignable to its field, so hitType and hurtType go in as int and the rest as float.
        foreach ((string field, object value) in new (string, object)[]
        {
            ("damage", damage), ("breakDefence", breakDefence), ("hitType", hitType), ("hurtType", hurtType), ("hurtTime", hurtTime),
            ("hitX", hitX), ("hitY", hitY), ("hitZ", hitZ), ("breakX", hitX / 4), ("breakY", hitY / 4), ("breakZ", hitZ / 4),
            ("tmpCantDashTime", 0.2f), ("scopeUp", 2f), ("scopeDown", 2f),
        })
        {
            box.GetType().GetField(field).SetValue(box, value);
        }
        // Only a box on the fighter itself, such as Spiker's spikes, takes an owner and copies its
        // attack points from owner.bdPos. owner is read only in this branch.
        if (box is AtmChara contact)
        {
            contact.ParentCharaCtrl = owner;
            contact.tmpAttackPos = new[] { owner.bdPos[0], owner.bdPos[1] };
            contact.CatchPos = contact.tmpAttackPos;
        }
    }

    /// <summary>An attacker that homes on its own fighter, or stays attached under it.</summary>
    static void Follow(Attacker a, CharaCtrl owner, bool attached)
    {
        AttackerFollowChara follow = a.gameObject.AddComponent<AttackerFollowChara>();
        follow.TheAttacker = a;
        follow.TargetCharaCtrl = owner;
        follow.isFollow = true;
        follow.isAttached = attached;
        follow.IsFlipX = true;
        follow.IsFollowXWithFlip = 1;
        // Both kinds follow at speed 40 on every axis and flip with the owner. The unattached one
        // keeps 2 units ahead on x, and the attached one keeps the owner's x with z lowered by 1.
        follow.FollowOffsetX = attached ? 0 : 2;
        follow.FollowOffsetZ = attached ? -1 : 0;
        follow.FollowSpeedX = follow.FollowSpeedY = follow.FollowSpeedZ = 40;
    }
}
