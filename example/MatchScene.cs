using UnityEngine;
using UnityEngine.UI;
using Cinemachine;
using static Build;

/// <summary>
/// The two match scenes, "ClassicMode" (GameMode 1) and "TrainingMode" (GameMode 0): the game
/// controller with its map and fighter select UI, the map and fighter prefabs, the camera with its
/// HUD, pause page and scoreboard, and the defeat banner.
/// </summary>
public static partial class Scenes
{
    public static GameCtrl Game;
    public static CameraFollow Camera;
    public static SingleMapSelect[] MapButtons;
    public static SingleCharaSelect[] CharaButtons;
    public static SkillInputButtonFollow SkillTip;

    public static void BuildMatch(int gameMode)
    {
        Transform canvas = Ui("Canvas", null).transform;
        GameObject gameObject = Obj("GameCtrl", null);
        Game = gameObject.AddComponent<GameCtrl>();
        Game.GameMode = gameMode;
        Game.TimeScale = 1;
        Game.GameCtrlAd = gameObject.AddComponent<AudioSource>();
        Game.GameCtrlAdClip = new[] { Sound("Click"), Sound("Confirm") };
        Game.AddedMap = Obj("AddedMap", null);
        Game.AddedCharacters = Obj("AddedCharacters", null);
        Game.cameraFollowTeam = 1;
        Game.tmpTeam = 1;
        Game.tmpPlayMode = 1;
        Game.tmpComLevel = 1;
        Game.maxTeamNum = 4;
        Game.maxCharaNumPerTeam = 3;
        for (int team = 1; team <= 4; team++)
        {
            foreach (string array in new[] { "CharaIDTeam", "CharaBeenSelectedTeam{0}PlayMode", "CharaBeenSelectedTeam{0}ComLevel", "CharaInSceneTeam{0}KillNum", "CharaInSceneTeam{0}DeathNum" })
            {
                SetField(array, team, new int[4]);
            }
            foreach (string array in new[] { "CharaIconBeenSelectedTeam", "CharaBeenSelectedTeam", "CharaInSceneTeam" })
            {
                SetField(array, team, new GameObject[4]);
            }
            SetField("CharaCenterInSceneTeam", team, new CharaCtrlCenter[4]);
        }

        Transform icons = Obj("CharaIcons", null).transform;
        Engine.MakePrefab(icons.gameObject);
        Game.CharaIconList = new GameObject[] { null, Icon(icons, "Shifter", 2), Icon(icons, "Ringmaster", 3), Icon(icons, "Spiker", 1) };
        Game.CharaList = new GameObject[] { null, Fighters.Shifter(), Fighters.Ringmaster(), Fighters.Spiker() };

        BuildSelectUi(canvas);
        BuildCamera(canvas);
        Game.TargetCameraFollow = Camera;
    }

    static void SetField(string name, int team, object value)
    {
        string field = name.Contains("{0}") ? string.Format(name, team) : name + team;
        typeof(GameCtrl).GetField(field).SetValue(Game, value);
    }

    static GameObject Icon(Transform parent, string name, int level)
    {
        CharaIconCtrlCenter icon = Add<CharaIconCtrlCenter>(name + "Icon", parent);
        icon.CharaName = name;
        icon.CharaDengji = level;
        icon.HeadIconImage = Art(name + "Head");
        icon.CharaLiHui = Art(name + "Portrait");
        icon.CharaXiaoLiHui = Art(name + "SmallPortrait");
        return icon.gameObject;
    }

    static void BuildSelectUi(Transform canvas)
    {
        Game.CanvasSelectUI = Ui("CanvasSelectUI", canvas);
        Transform ui = Game.CanvasSelectUI.transform;
        Game.debugInfo = Txt("DebugInfo", ui);

        Game.SelectMap = Ui("SelectMap", ui);
        Game.MapGuangBiao = Ui("MapCursor", Game.SelectMap.transform).transform;
        MapCtrl[] maps = { Map("Harbor", 40), Map("Temple", 30) };
        MapButtons = new SingleMapSelect[maps.Length];
        for (int i = 0; i < maps.Length; i++)
        {
            MapButtons[i] = Ui(maps[i].name + "Button", Game.SelectMap.transform, 200 * i, 0).AddComponent<SingleMapSelect>();
            MapButtons[i].GameController = Game;
            MapButtons[i].TheMapCtrl = maps[i];
            MapButtons[i].icon = MapButtons[i].gameObject.AddComponent<Image>();
        }

        Game.SelectChara = Ui("SelectChara", ui, 0, 0, false);
        Transform select = Game.SelectChara.transform;
        Game.CDSet_text = Txt("CDSetText", select);
        Game.CDSet_text.text = "关";
        Game.tmpTeamText = Txt("TeamText", select);
        Game.tmpPlayModeText = Txt("PlayModeText", select);
        Game.tmpComLevelText = Txt("ComLevelText", select);
        Game.SelectCharaName = Txt("CharaName", select);
        Game.SelectCharaLiHui = Img("Portrait", select);
        Game.SelectCharaXiaoLiHui = Img("SmallPortrait", select);
        Game.SelectCharaDengJi = Img("Level", select);
        Game.SelectCharaDengJiPool = Imgs("LevelBadge", select, 4);
        Game.UI_NONE = Img("None", select);
        Game.SelectCharaIcon = Imgs("SlotIcon", select, 4);
        Game.SelectCharaPos = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            Game.SelectCharaPos[i] = Ui("Slot" + (i + 1), select, 100 * i, -300).transform;
        }
        Game.SelectCharaGuangBiao = Ui("SlotCursor", select, 0, -300).transform;
        Game.CharaGuangBiao = Ui("CharaCursor", select).transform;

        CharaSelectListCtrlCenter center = Ui("CharaSelectList", select).AddComponent<CharaSelectListCtrlCenter>();
        center.ParentGameCtrl = Game;
        center.NumOfPages = 2;
        center.NumOfRows = 1;
        center.NumOfCharasPerRow = 2;
        Game.TheCharaSelectListCtrlCenter = center;
        Game.selectPageNumChara = 1;
        Game.SelectPageChara = new GameObject[2];
        CharaButtons = new SingleCharaSelect[3];
        for (int p = 0; p < 2; p++)
        {
            CharaSelectList page = Ui("Page" + p, center.transform, 0, 0, p == 0).AddComponent<CharaSelectList>();
            page.PageNum = p;
            page.TheCharaSelectListCtrlCenter = center;
            Game.SelectPageChara[p] = page.gameObject;
            CharaSelectList row = Ui("Row0", page.transform).AddComponent<CharaSelectList>();
            row.ParentPage = page;
            for (int c = 0; c < 2 && 2 * p + c < CharaButtons.Length; c++)
            {
                CharaSelectList chara = Ui("Chara" + c, row.transform, 100 * c, 0).AddComponent<CharaSelectList>();
                chara.ParentRow = row;
                chara.CharaNum = c;
                SingleCharaSelect button = chara.gameObject.AddComponent<SingleCharaSelect>();
                button.TheCharaSelectList = chara;
                button.icon = chara.gameObject.AddComponent<Image>();
                CharaButtons[2 * p + c] = button;
            }
        }
    }

    static Transform Point(string name, Transform parent, float x, float y)
    {
        return Obj(name, parent, x, y).transform;
    }

    /// <summary>
    /// A map prefab: bounds, camera bounds, walls, and for each team a spawn point, a target point
    /// (home at the base it attacks) and a tower that pulls the team's target back when enemies near.
    /// </summary>
    static MapCtrl Map(string name, float half)
    {
        MapCtrl map = Add<MapCtrl>(name, null);
        Engine.MakePrefab(map.gameObject);
        Transform t = map.transform;
        map.icon = Art(name + "Icon");
        map.MinPos = Point("MinPos", t, -half, -10);
        map.MaxPos = Point("MaxPos", t, half, 10);
        map.CamMinPos = Point("CamMinPos", t, 10 - half, -4);
        map.CamMaxPos = Point("CamMaxPos", t, half - 10, 4);
        Box(Obj("WallLeft", t, -half - 1, 0), 2, 40, 0, 0, "wall", false);
        Box(Obj("WallRight", t, half + 1, 0), 2, 40, 0, 0, "wall", false);
        float[,] spawn = { { -half + 8, 0 }, { half - 8, 0 }, { 0, 7 }, { 0, -7 } };
        int[] foe = { 1, 0, 3, 2 };
        for (int team = 1; team <= 4; team++)
        {
            float x = spawn[team - 1, 0];
            float y = spawn[team - 1, 1];
            Transform home = Point("Team" + team + "Target", t, spawn[foe[team - 1], 0], spawn[foe[team - 1], 1]);
            typeof(MapCtrl).GetField("CharaTeam" + team + "Pos").SetValue(map, Point("CharaTeam" + team + "Pos", t, x, y));
            typeof(MapCtrl).GetField("Team" + team + "TargetMapPos").SetValue(map, Point("Team" + team + "TargetMapPos", home, 0, 0));

            TowerCtrl tower = Add<TowerCtrl>("Tower" + team, t, x * 0.6f, y * 0.6f);
            tower.ParentMapCtrl = map;
            tower.team = team;
            tower.maxHp = tower.hp = 2000;
            tower.weight = 100;
            tower.myAnim = Anim(tower.gameObject, "idle", ("idle", Clip(2, "2:GotoAndPlay:glow")), ("glow", Clip(0.5f, "0.5:GotoAndPlay:idle")));
            AISightTower sight = Add<AISightTower>("Sight", tower.transform);
            sight.ParentTowerCtrl = tower;
            Box(sight.gameObject, 16, 12, 0, 0, null);
        }
        return map;
    }

    static void BuildCamera(Transform canvas)
    {
        Camera = Add<CameraFollow>("Main Camera", null);
        Camera.TheSceneCtrl = BuildLoader(canvas);
        Camera.PausePage = Ui("PausePage", canvas, 0, 0, false);
        Transform hud = Ui("HUD", canvas).transform;
        Camera.InputButton = Ui("InputButton", hud);
        Camera.SkillList = Ui("SkillList", hud);
        Camera.TrueInputButton = Ui("TrueInputButton", hud);
        Camera.YaoGan = Ui("YaoGan", Camera.InputButton.transform).AddComponent<ScrollCircle>();
        Camera.YaoGan.content = (RectTransform)Ui("Knob", Camera.YaoGan.transform).transform;
        SkillTip = Add<SkillInputButtonFollow>("SkillTip", hud);
        SkillTip.FollowedButtonTransform = Ui("ButtonJ", Camera.InputButton.transform, 300, -200).transform;

        Camera.HeadIconImage = Img("HeadIcon", hud);
        Camera.Hp = Img("Hp", hud);
        Camera.Stamina = Img("Stamina", hud);
        Camera.Shield = Img("Shield", hud);
        Camera.Mp = Img("Mp", hud);
        Camera.FireMp = Img("FireMp", hud);
        Camera.HpRatio = Txt("HpRatio", hud);
        Camera.CharaName = Txt("CharaName", hud);
        Camera.textKillNum = Txt("KillNum", hud);
        Camera.textDeathNum = Txt("DeathNum", hud);
        foreach (string skill in new[] { "Dash", "J", "L", "U", "I", "H", "P", "JAir", "LAir", "UAir", "IAir", "HAir" })
        {
            SetHud("image" + skill + "_Win", Img(skill, Camera.SkillList.transform));
            SetHud("image" + skill + "CD_Win", Img(skill + "CD", Camera.SkillList.transform));
            SetHud("text" + skill + "_Win", Txt(skill + "Count", Camera.SkillList.transform));
            if (skill.StartsWith("H") || skill == "P")
            {
                SetHud("image" + skill + "Fire_Win", Img(skill + "Fire", Camera.SkillList.transform));
            }
        }
        Camera.imageK_Win = Img("K", Camera.SkillList.transform);

        Camera.TAB_UI = Ui("Scoreboard", canvas, 0, 0, false);
        for (int team = 1; team <= 4; team++)
        {
            Transform row = Ui("Team" + team, Camera.TAB_UI.transform, 0, -100 * team).transform;
            SetHud("Team" + team + "KillNumSum", Txt("KillSum", row));
            SetHud("Team" + team + "KillNum", Txts("Kills", row, 4));
            SetHud("Team" + team + "DeathNum", Txts("Deaths", row, 4));
            SetHud("Team" + team + "HeadIcon", Imgs("Head", row, 4));
        }

        DefeatInfoCtrl banner = Ui("DefeatInfo", canvas).AddComponent<DefeatInfoCtrl>();
        banner.myAnim = Anim(banner.gameObject, "Hidden", ("Start", Clip(3, "3:GotoAndPlay:Hidden")));
        banner.TheAudioManager = banner.gameObject.AddComponent<AudioManager>();
        banner.TheAudioManager.ad = banner.gameObject.AddComponent<AudioSource>();
        banner.TheAudioManager.adClip = new[] { Sound("Defeat"), Sound("Revenge") };
        banner.KillCharaImg = Img("Killer", banner.transform);
        banner.KillCharaTeamImg = Img("KillerTeam", banner.transform);
        banner.DeathCharaImg = Img("Victim", banner.transform);
        banner.DeathCharaTeamImg = Img("VictimTeam", banner.transform);
        banner.DefeatNumImg = Img("Streak", banner.transform);
        banner.DefeatNumImgPool = Imgs("Streak", banner.transform, 6);
        banner.DefeatStateImg = Img("State", banner.transform);
        banner.DefeatStateImgPool = new[] { Img("Defeated", banner.transform), Img("Revenge", banner.transform) };
        banner.CD = 10;
        Camera.TheDefeatInfoCtrl = banner;
    }

    static void SetHud(string field, object value)
    {
        typeof(CameraFollow).GetField(field).SetValue(Camera, value);
    }
}
