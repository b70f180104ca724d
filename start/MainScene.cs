// The scene code of MainScene: the objects the main scene holds, made in code with their
// inspector fields set. Other parts (MainScene.<Part>.cs) add builders
// called from Build and wire to the shared references kept in the static fields below.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class MainScene
{
    public static AllyUnit Unit;                // the unit prefab of every class
    public static MainData Data;
    public static Camera MainCam, UiCam;        // MainCam holds StageCamera, the StreetCameras and ViewTouch
    public static StageCamera StageCam;
    public static StageScene Stage;
    public static MapCreater Map;
    public static Allys Squad;
    public static Game GameMain;
    public static Transform Ui;                 // the UI canvas: MainUI, UIList and the screens
    public static MainUI MainUi;
    public static UIList Screens;
    public static StreetAPI Street, DevStreet;

    public static void Register()
    {
        StandIn.RegisterScene("MainScene", Build);
        var chick = ScriptableObject.CreateInstance<PaperDollBase>();
        chick.name = chick.Name = "Chick";
        foreach (string face in new[] { "Base", "Angry", "XD", "Cry", "Dead" })
            chick.Face.Add(new PaperDollFace { Name = face, Face = new Texture2D(4, 4) });
        var dolls = ScriptableObject.CreateInstance<PaperDollList>();
        dolls.Data.Add(new PaperDoll { Name = "Chick", Base = chick });
        StandIn.RegisterResource("Telrelin/PaperDoll/Base/Chick", chick);
        StandIn.RegisterResource("Telrelin/PaperDoll/DollList", dolls);
    }

    static void Build()
    {
        BuildUnit();
        BuildData();        // MainData, then Language: they wake before the others' OnEnable
        BuildLanguage();
        BuildCameras();
        BuildStage();
        BuildGame();        // the stage run's systems come with the run's part (BuildRun)
        BuildUi();
        BuildStreet();
        BuildDevelopers();
        BuildStory();
        BuildHeroHouse();   // the hero house screen, its views, the shop table (MainScene.HeroHouse.cs)
        BuildStoryParts();  // the rest of the story screen, the developers' corner, the Milestone screen
        BuildRun();         // the stage run: the Game's systems, loot, enemies, stage groups (MainScene.Run.cs)
        BuildSkills();      // Jump, the weapon skill's symbols, the boss's chest and win menu (MainScene.Skills.cs)
        BuildLoot();        // the runes' buffs, the dropped equipment, the Yard group's props (MainScene.Loot.cs)
    }

    /// <summary>A paper-doll chick that hops: units, passers-by and silhouettes are made of it.</summary>
    static GameObject Chick(GameObject go)
    {
        go.AddComponent<Projection>();
        go.AddComponent<Animator>();
        go.AddComponent<UnitSkin>().FaceTarget = Node<SpriteRenderer>("Face", go.transform);
        go.AddComponent<AIMoveJump>();
        return go;
    }

    static void BuildUnit()
    {
        Unit = Chick(Prefab("Chick")).AddComponent<AllyUnit>();
        Unit.gameObject.AddComponent<AIFight>().enabled = false;   // AllyUnit.SetTargets turns it on
    }

    static void BuildData()
    {
        Data = Node<MainData>("MainData", null);
        Transform t = Data.transform;
        Data.DefualHero = Class<Data_Hero>("Hero", 100, t);
        Data.ClassLs = Node("Classes", t).transform;
        Data.DefualTeams = new List<Data_Class> { Class<Data_Class>("Knight", 102, Data.ClassLs),
            Class<Data_Class>("Mage", 104, Data.ClassLs), Class<Data_Class>("Archer", 106, Data.ClassLs) };
        Data.WeaponLs = Equips<Data_EquipWeapon>("Weapons", t, 200, "Sword", "Axe");
        Data.HelmetLs = Equips<Data_EquipHelmet>("Helmets", t, 210, "Cap", "Helm");
        Data.ArmorLs = Equips<Data_EquipArmor>("Armors", t, 220, "Vest", "Mail");
        Data.AdornmentLs = Equips<Data_EquipAdornment>("Adornments", t, 230, "Ring", "Amulet");
        Data.ItemLs = Node("Items", t).transform;
        Data.DefualHero.Weapon = Data.WeaponLs.GetComponentInChildren<Data_EquipWeapon>();
    }

    static T Class<T>(string name, int key, Transform parent) where T : Data_Class
    {
        var c = Node<T>(name, parent);
        c.Name = name;
        c.BaseType = Unit;
        c.HP = 60;
        c.Def = 0.1f;
        c.Atk = new Damage(3, 1) { TypeTag = new List<DamageTag>() };
        c.Mov = 2;
        c.Unlock = true;
        c.NameKey = key;
        c.InfoKey = key + 1;
        return c;
    }

    /// <summary>An equipment list with IDs 0, 1, ...: the first unlocked, the others for sale.</summary>
    static Transform Equips<T>(string name, Transform parent, int key, params string[] items) where T : Data_Equip
    {
        Transform list = Node(name, parent).transform;
        for (int i = 0; i < items.Length; i++)
        {
            var e = Node<T>(items[i], list);
            e.ID = i;
            e.Unlock = i == 0;
            e.Icon = new Sprite();
            e.ItemName = key + 2 * i;
            e.ItemInfo = key + 2 * i + 1;
            e.Price = 100 * i;
        }
        return list;
    }

    static void BuildLanguage()
    {
        Node<Language>("Language", null);
    }

    static void BuildCameras()
    {
        MainCam = Node<Camera>("MainCamera", null);
        MainCam.transform.position = new Vector3(8, 5.5f, -10);
        MainCam.tag = "MainCamera";
        MainCam.orthographicSize = 4.5f;
        StageCam = MainCam.gameObject.AddComponent<StageCamera>();
        MainCam.gameObject.AddComponent<ViewTouch>();
        Camera effect = Node<Camera>("EffectCamera", null);
        effect.enabled = false;   // ScreenEffect turns it on to fade
        effect.gameObject.AddComponent<ScreenEffect>();
        UiCam = Node<Camera>("UICamera", null);
    }

    /// <summary>The world of the title march and the runs: the stage layers and the squad.</summary>
    static void BuildStage()
    {
        Stage = Node<StageScene>("Stage", null);
        Stage.TargetCamera = MainCam;
        Map = Stage.gameObject.AddComponent<MapCreater>();
        Node<SceneLayer>("Ground", Stage.transform);
        Node<SceneLayer>("Far", Stage.transform).Layer = 1;
        StageCam.stage = Stage;
        Squad = Node<Allys>("Allys", null, 2, 2);
        foreach (AllyTeamType type in new[] { AllyTeamType.Hero, AllyTeamType.Front, AllyTeamType.Center, AllyTeamType.Back })
            Node<AllyTeam>(type.ToString(), Squad.transform).type = type;
    }

    /// <summary>A map style: ground tiles on layer 0 and, half as wide, on layer 1.</summary>
    static MapStyle TitleMap()
    {
        GameObject tile = Prefab("GroundTile");
        tile.AddComponent<SpriteRenderer>().sprite = new Sprite();
        var ground = ScriptableObject.CreateInstance<MapStyleGround>();
        ground.Ground = tile.AddComponent<SceneObject>();
        ground.Ground.width = 4;
        ground.Min = 1;
        ground.Max = 3;
        var style = ScriptableObject.CreateInstance<MapStyle>();
        style.MainGrounds.Add(ground);
        style.GroundLayers.Add(new MapStyleGroundLayers { Layer = 1, LayerScale = 0.5f, Grounds = new List<MapStyleGround> { ground } });
        return style;
    }

    /// <summary>The Game: its Focus is what the title camera follows.</summary>
    static void BuildGame()
    {
        GameMain = Node<Game>("Game", null);
        GameMain.allys = Squad;
        GameMain.UI = Node<Canvas>("GameUI", GameMain.transform);
        StageCam.game = GameMain;
    }

    static void BuildUi()
    {
        Ui = Node<Canvas>("UI", null).transform;
        MainUi = Ui.gameObject.AddComponent<MainUI>();
        Screens = MainUi.UIList_Scr = Ui.gameObject.AddComponent<UIList>();

        var logo = Node<LogoRun>("StartLogo", Ui, 0, 0, false);
        logo.LogoList = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var image = Node<Image>("Logo" + (i + 1), logo.transform, 0, 0, false);
            image.sprite = new Sprite();
            logo.LogoList[i] = image.gameObject;
        }
        Node<LoadScript>("Loading", logo.transform);
        Screens.StartLogo = logo.gameObject;

        var menu = Node<StartMenuScript>("StartMenu", Ui, 0, 0, false);
        menu.StageLs = new[] { TitleMap() };
        menu.MapSys = Map;
        menu.allys = Squad;
        menu.UICamera = UiCam.gameObject;
        menu.canvas = Node("Menu", menu.transform);
        Node<Text>("Title", menu.canvas.transform).gameObject.AddComponent<LanguageSetText>().TextKey = 1;
        MainUi.StartMenu = menu;
        Screens.StartMenu = menu.gameObject;

        Screens.Milestone = Node("Milestone", Ui, 0, 0, false);
        var house = Node<HeroHouse>("HeroHouse", Ui, 0, 0, false);
        house.ATK_Con = Node<Text>("ATK", house.transform);
        house.DEF_Con = Node<Text>("DEF", house.transform);
        house.SPD_Con = Node<Text>("SPD", house.transform);
        Screens.HeroHouse = house.gameObject;

        var bubbles = Node<GameTalkBubble>("TalkBubble", Ui);
        bubbles.cam = MainCam;
        bubbles.Asset = Node<GameTalkBubbleSub>("Bubble", bubbles.transform, 0, 0, false);
        bubbles.Asset.Base = bubbles.Asset.gameObject.AddComponent<Image>();
        bubbles.Asset.MyText = Node<Text>("Text", bubbles.Asset.transform);
        bubbles.Asset.MyText.gameObject.AddComponent<Outline>();
    }

    /// <summary>A street: its ground layer with the main floor (one tile every 8 up to width - 8),
    /// the passers root, and a StreetCamera of its own on the main camera.</summary>
    static StreetAPI NewStreet(string name, bool house, float width)
    {
        var street = Node<StreetAPI>(name, null, 0, 0, false);
        street.IsHouseStreet = house;
        var ground = Node<SceneLayer>("Ground", street.transform);
        ground.size = new Vector2(width, 9);
        street.MainFloor = Node("MainFloor", ground.transform).transform;
        for (int x = 8; x <= width - 8; x += 8) Node("Floor", street.MainFloor, x);
        street.Passers = Node("Passers", street.transform).transform;
        street.StreetCam = MainCam.gameObject.AddComponent<StreetCamera>();
        street.StreetCam.enabled = false;
        return street;
    }

    static void BuildStreet()
    {
        Street = NewStreet("Street", true, 40);
        Transform s = Street.transform;
        Screens.Street = Street.gameObject;

        var clouds = Node<RandomBorn>("Clouds", s);
        clouds.RangePosMin = new Vector2(0, 6);
        clouds.RangePosMax = new Vector2(40, 8);
        clouds.MinNum = 2;
        clouds.MaxNum = 5;
        for (int i = 0; i < 2; i++) Node<SpriteRenderer>("Cloud" + i, clouds.transform, 0, 0, false).sprite = new Sprite();
        Street.Cloud = new[] { clouds.transform };

        Street.Passers.gameObject.AddComponent<RandomPassers>();
        for (int i = 0; i < 4; i++)
        {
            GameObject passer = Chick(Node("Passer" + i, Street.Passers, 0, 2, false));
            passer.AddComponent<AIIdle>();
            passer.AddComponent<AIStronghold>();
        }

        var npc = Node<NpcTalk>("Npc", s, 20, 2);
        npc.gameObject.AddComponent<BoxCollider2D>();
        npc.TipList = new List<int> { 300, 301 };
        npc.Scene = Street;

        var builds = Node<SceneLayer>("Buildings", s);
        builds.Layer = 1;
        builds.size = new Vector2(30, 9);
        var viewer = Node<ViewerStreet>("ViewerStreet", Ui, 0, 0, false);
        viewer.Street = Street;
        viewer.UiLayer = UiCam;
        viewer.streetCam = Street.StreetCam;
        viewer.BuildLayer = builds;
        viewer.GroundLayer = s.Find("Ground").GetComponent<SceneLayer>();
        string[] tags = { "Barrack", "Teleport", "Shop", "Developers" };
        for (int i = 0; i < tags.Length; i++)
            viewer.builds.Add(new ViewerStreet.BuildData { Tag = tags[i], Build = Node(tags[i], builds.transform, 4 + 6 * i, 2).transform });
        Street.Ui = viewer;
    }

    /// <summary>The developers' street (IsHouseStreet off); its corner is in MainScene.Story.cs.</summary>
    static void BuildDevelopers()
    {
        DevStreet = NewStreet("DevelopersIntroduce", false, 24);
        Screens.DevelopersIntroduce = DevStreet.gameObject;
    }

    /// <summary>The story screen, as far as a narrator's talk line needs it (the rest is in MainScene.Story.cs).</summary>
    static void BuildStory()
    {
        var story = Node<StoryAPI>("Story", Ui, 0, 0, false);
        story.Street_Scr = Street;
        story.Developers_Scr = DevStreet;
        story.HistoryUI = Node<HistoryScript>("HistoryUI", story.transform, 0, 0, false);
        StoryScript ui = story.StoryUI = Node<StoryScript>("StoryUI", story.transform, 0, 0, false);
        ui.FaScript = story;
        ui.WhoLs = new GameObject[5];
        ui.DialogBoxLs = new GameObject[5];
        ui.DialogLs = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            ui.WhoLs[i] = Node<Text>("Who" + i, ui.transform, 0, 0, false).gameObject;
            Transform box = Node<Image>("DialogBox" + i, ui.transform, 0, 0, false).transform;
            ui.DialogLs[i] = Node<Text>("Dialog", box).gameObject;
            Node<Image>("Triangle", box);   // child 1: the blinking triangle
            ui.DialogBoxLs[i] = box.gameObject;
        }
        ui.NowLookWho = ui.WhoLs[0];
        ui.NowLookDialogBox = ui.DialogBoxLs[0];
        ui.NowLookDialog = ui.DialogLs[0];
        ui.Narration = Node<Image>("Narration", ui.transform, 0, 0, false);
        ui.SkipBtn = Node("Skip", ui.transform, 0, 0, false);
        ui.HistroyBtn = Node("History", ui.transform, 0, 0, false);
        Screens.Story = story.gameObject;
    }
}
