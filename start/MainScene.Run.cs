// The scene code of the stage run: the Game's systems and their UI, the
// pause canvas, the loot and effect prefabs a fight drops, the enemy units and teams, and the stage
// groups the street's start button (Game.GameStart) runs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class MainScene
{
    public static StageGroup FirstGroup;
    static readonly Vector3 Gravity = new Vector3(0, -20, 0);

    static void BuildRun()
    {
        Game g = GameMain;
        Transform run = g.transform, ui = g.UI.transform;
        g.Street = Street;
        MainCam.gameObject.AddComponent<AudioListener>();
        Node<Sound>("Sound", run).gameObject.AddComponent<Music>();

        // Every unit lands a jump attack, whose explosion falls back to the default one, and
        // gravity brings it back to the ground after a hop (the AI decides only there).
        Unit.gameObject.AddComponent<AIAttackJump>();
        Unit.GetComponent<Projection>().Gravity.Gravity = Gravity;
        var blast = Prefab("Explosion").AddComponent<Explosion>();
        StandIn.RegisterResource("Fy/Explosion/Default", blast.gameObject);

        // The world side: enemies, traps, props, loot and effects.
        g.MapSys = Map;
        g.EnemySys = Node<Enemys>("Enemys", run);
        g.TrapSys = Node<TrapSystem>("Traps", run);
        g.SupporObjectSys = Node<SupporObjectSystem>("Supports", run);
        var coins = Node<CoinSystem>("Coins", run);
        coins.Gold = CoinPrefab("Gold", 10);
        coins.Silver = CoinPrefab("Silver", 5);
        coins.Copper = CoinPrefab("Copper", 1);
        Node<RuneSystem>("Runes", run).Runes.Add(RunePrefab());
        Node<FoodSystem>("Foods", run).Assets.Add(FoodPrefab());
        var effects = Node<GameEffect>("Effects", run);
        effects.Effects.Add(WithSprite(Prefab("Hit")));
        effects.Effects.Add(WithSprite(Prefab("Effect_Buff_Cure")));

        // The game UI: every system here sets its static in Start, so all are active at load.
        var mana = Node<ManaSystem>("Mana", ui);
        mana.Min = 0;
        mana.Max = 100;
        ValueBar(mana.transform, out mana.Fill, out mana.FillField);
        g.SkillPower = Node<UIValueBar>("SkillPower", ui);
        ValueBar(g.SkillPower.transform, out g.SkillPower.Fill, out g.SkillPower.FillField);
        Node<Text>("Text", g.SkillPower.transform);
        g.SkillSys = Node<SkillSystem>("Skills", ui);
        g.SkillSys.Asset = Node<Image>("Skill", g.SkillSys.transform, 0, 0, false).gameObject;
        g.SkillSys.Asset.AddComponent<UI_Skill>();
        var jump = Node<JumpSystem>("Jump", MainCam.transform);   // in the view: its arrow is a world sprite
        jump.ArrowObj = Node<SpriteRenderer>("Arrow", jump.transform);
        jump.TipObj = Node("Tip", jump.transform);
        jump.TimerText = Node<Text>("Timer", jump.transform);
        var falling = g.fallingSys = Node<FallingSystem>("Falling", ui);
        falling.UIRoot = Node("Symbols", falling.transform, 0, 0, false);
        falling.Prospective = Node<RectTransform>("Prospective", falling.UIRoot.transform);
        falling.BtnDown = Node<Image>("BtnDown", falling.UIRoot.transform, 0, 0, false).rectTransform;
        var buffs = Node<BuffSystem>("Buffs", ui);
        buffs.Asset = Node<UI_Buff>("Buff", buffs.transform, 0, 0, false).gameObject;
        buffs.Asset.GetComponent<UI_Buff>().Icon = buffs.Asset.AddComponent<Image>();
        var damage = Node<DamageDisplay>("Damage", ui);
        damage.cam = MainCam;
        damage.text = damage.gameObject.AddComponent<Text>();
        damage.outline = damage.gameObject.AddComponent<Outline>();
        var msg = Node<MsgDisplayer>("Msg", ui);
        msg.Asset = Node<Text>("Line", msg.transform, 0, 0, false);
        Node<GameInfo>("Info", ui);
        Node<UI_BossHp>("BossHp", ui);
        g.WinMenu = Node<BossWinMenu>("WinMenu", ui);
        g.WinMenu.ExitBtn = Node("Buttons", g.WinMenu.transform);
        g.WinMenu.EquipIcons = new List<Image> { Node<Image>("Equip", g.WinMenu.transform) };
        g.LoseDisplayer = Node<LoseMsg>("Lose", ui, 0, 0, false);
        TextLabel("Text", g.LoseDisplayer.transform, 503);
        g.NextStageMenu = Node<Button>("Next", ui, 0, 0, false).gameObject;
        TextLabel("Text", g.NextStageMenu.transform, 504);
        g.PauseUI = Node<Canvas>("PauseUI", run, 0, 0, false);
        TextLabel("Title", g.PauseUI.transform, 505);

        BuildStages();
    }

    /// <summary>The first group: a normal stage, a plus stage (a camp that waits for the next
    /// button) and a boss stage; its next group runs the same stages.</summary>
    static void BuildStages()
    {
        Transform root = Node("Stages", null).transform;
        FirstGroup = GameMain.Group = Node<StageGroup>("Group1", root);
        var team = EnemyTeamPrefab("Chicks", 3);
        var meadow = StageData("Meadow", FirstGroup.transform, 24, 500);
        meadow.EnemyTeams.Add(team);
        var camp = StageData("Camp", FirstGroup.transform, 16, 501);
        camp.isButtonNext = true;
        var den = StageData("Den", FirstGroup.transform, 24, 502);
        den.Boss = EnemyPrefab<EnemyBoss_Dragon>(Prefab("Boss"), 150, 3, 5);   // wins in ~18 s unless the weapon skill is used
        var second = Node<StageGroup>("Group2", root);
        foreach (StageGroup group in new[] { FirstGroup, second })
        {
            group.Stages = new List<Data_Stage> { meadow };
            group.PlusStages = new List<Data_Stage> { camp };
            group.BossStages = new List<Data_Stage> { den };
            group.NextGroup = second;
        }
    }

    static Data_Stage StageData(string name, Transform group, float length, int title)
    {
        var stage = Node<Data_Stage>(name, group);
        stage.Length = length;
        stage.Title = title;
        stage.mapStyle = TitleMap();
        return stage;
    }

    /// <summary>An enemy team prefab: count enemy chicks side by side.</summary>
    static EnemyTeam EnemyTeamPrefab(string name, int count)
    {
        var team = Prefab(name).AddComponent<EnemyTeam>();
        for (int i = 0; i < count; i++) EnemyPrefab<EnemyUnit>(Node("Enemy" + i, team.transform, i * 0.8f), 10, 1, 3);
        return team;
    }

    /// <summary>An enemy chick with its HP and the damage range of its jump attack.</summary>
    static T EnemyPrefab<T>(GameObject go, float hp, float min, float max) where T : EnemyUnit
    {
        var enemy = Chick(go).AddComponent<T>();
        enemy.HP = hp;
        go.GetComponent<AIMoveJump>().MoveSpeed = 2;
        go.GetComponent<Projection>().Gravity.Gravity = Gravity;
        var fight = go.AddComponent<AIFight>();
        fight.damage = new Damage(max, min) { TypeTag = new List<DamageTag>() };
        fight.enabled = false;   // EnemyUnit.SetTargets turns it on
        go.AddComponent<AIAttackJump>();
        return enemy;
    }

    static Coin CoinPrefab(string name, int value)
    {
        var coin = WithSprite(Prefab(name)).AddComponent<Coin>();
        coin.gameObject.AddComponent<Projection>();
        coin.Value = value;
        return coin;
    }

    /// <summary>A rune: swiped over, it costs mana and gives its buff (by default damage +0.2) for 10 s.</summary>
    static Rune RunePrefab(string buffName = "Power", string tag = "Dmg", float value = 0.2f)
    {
        GameObject go = WithSprite(Prefab("Rune"));
        go.AddComponent<CircleCollider2D>();
        var rune = go.AddComponent<Rune>();
        rune.ClickEffect = Prefab("RuneClick");
        var buff = Prefab(buffName).AddComponent<Data_Buff>();
        buff.Icon = new Sprite();
        buff.Tag = tag;
        buff.Value = value;
        rune.AddBuffs.Add(buff);
        return rune;
    }

    static Food FoodPrefab()
    {
        GameObject go = WithSprite(Prefab("Food"));
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Projection>();
        var food = go.AddComponent<Food>();
        food.Effect = Prefab("FoodEffect");
        return food;
    }

    static GameObject WithSprite(GameObject go)
    {
        go.AddComponent<SpriteRenderer>().sprite = new Sprite();
        return go;
    }

    /// <summary>A bar's fill field (200 wide) and its fill image.</summary>
    static void ValueBar(Transform bar, out RectTransform fill, out RectTransform field)
    {
        field = Node<RectTransform>("Field", bar);
        field.sizeDelta = new Vector2(200, 20);
        fill = Node<Image>("Fill", field).rectTransform;
    }

    static void TextLabel(string name, Transform parent, int key)
    {
        Node<Text>(name, parent).gameObject.AddComponent<LanguageSetText>().TextKey = key;
    }
}
