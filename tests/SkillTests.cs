using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The skills and the boss: the Jump skill's drag, the weapon skill's falling symbols, the
/// boss fight and its reward; then the rules of the falling symbols.</summary>
public class SkillTests : GameTest
{
    const string JumpButton = "Game/GameUI/Skills/Skill(Clone)#1", WeaponButton = "Game/GameUI/Skills/Skill(Clone)#2";
    static Game Run { get { return MainScene.GameMain; } }
    static string HitMsg { get { return TextAt("Game/GameUI/Msg/HitMsg"); } }
    static string SkillPower { get { return TextAt("Game/GameUI/SkillPower/Text"); } }

    /// <summary>A run on the given stage (the first of the group when null), started in the
    /// street past the title march, with its skill buttons loaded.</summary>
    void StartRun(string stage)
    {
        FallingSystem.GroupRespond = null;
        EnterStreet();
        if (stage == null) Run.GameStart();
        else Run.GameStart(MainScene.FirstGroup.transform.Find(stage).GetComponent<Data_Stage>(), true);
        Player.Wait(1.5f);
    }

    /// <summary>Runs frames until the given count of frames since the symbols came, then taps:
    /// the press is read before the notes move, so it grades them where that count put them.</summary>
    void TapAtFrame(ref int frame, int at)
    {
        for (; frame < at; frame++) StandIn.Frame(Player.FrameTime);
        Player.Tap(800, 800);
        frame += 2;
    }

    /// <summary>The weapon skill's taps: its three notes Perfect (a note comes at -0.175 and
    /// moves 1 a second, one every 0.5 s), then the long note every other frame while it passes.</summary>
    void PlayWeaponSkill()
    {
        Player.Call(WeaponButton, "Btn_Use", null);
        int frame = 0;
        foreach (int at in new[] { 30, 45, 60 }.Concat(Enumerable.Range(0, 18).Select(i => 72 + 2 * i))) TapAtFrame(ref frame, at);
        WaitUntil(() => FallingSystem.GroupRespond == null, 3);
    }

    static Vector2 OnScreen(Vector3 world) { return MainScene.MainCam.WorldToScreenPoint(world); }

    [Fact]
    public void JumpSlowsTimeAndALongEnoughDragOnTheSquadFlingsItAlongTheDrag()
    {
        StartRun(null);
        GameObject drag = Player.Find("MainCamera/Jump/Drag");
        Assert.False(drag.activeSelf);

        Player.Call(JumpButton, "Btn_Use", null);
        Assert.Equal(0.1f, Time.timeScale, 3);
        Assert.True(drag.activeSelf);
        Vector2 hero = OnScreen(AllyUnit.Hero.transform.position);
        Player.Drag(hero.x, hero.y, hero.x - 30, hero.y - 10, 0.3f);   // 2% of the screen: nothing
        Assert.Equal(0.1f, Time.timeScale, 3);
        Player.Wait(5);                                               // the timer ends the jump
        Assert.Equal(1, Time.timeScale);
        Assert.False(drag.activeSelf);

        Player.Call(JumpButton, "Btn_Use", null);
        hero = OnScreen(AllyUnit.Hero.transform.position);
        Vector3[] before = Allys.Units.Select(u => u.transform.position).ToArray();
        Vector3 focus = MainScene.Squad.Focus;
        Player.Drag(hero.x, hero.y, hero.x - 150, hero.y - 50, 0.3f);  // pulled back left and down
        Assert.Equal(1, Time.timeScale);
        Assert.False(drag.activeSelf);
        Player.Wait(0.3f);
        Assert.True(MainScene.Squad.Focus.y > focus.y + 1);            // flung right and up
        Assert.All(before.Zip(Allys.Units, (b, u) => u.transform.position.x - b.x), dx => Assert.True(dx > 2, "flung by " + dx));
    }

    [Fact]
    public void TheWeaponSkillCostsManaPlaysItsSymbolsAndItsAttackHurtsTheEnemiesNearTheCamera()
    {
        StartRun(null);
        GameObject symbols = Player.Find("Game/GameUI/Falling/Symbols");
        float mana = ManaSystem.Mana;
        Player.Call(WeaponButton, "Btn_Use", null);                   // 0.3 of the bar needed
        Assert.Equal(mana, ManaSystem.Mana);
        Assert.Equal(Color.red, Player.Find("Game/GameUI/Mana/Field/Fill").GetComponent<Image>().color);
        Assert.False(symbols.activeSelf);
        Assert.Equal(1, Time.timeScale);

        WaitUntil(() => ManaSystem.Mana >= 0.3f && Game.isFighting, 10);
        mana = ManaSystem.Mana;
        Player.Call(WeaponButton, "Btn_Use", null);
        Assert.Equal(mana - 0.3f, ManaSystem.Mana, 3);
        Assert.True(symbols.activeSelf);
        Assert.Equal(4, symbols.transform.Cast<Transform>().Count(t => t.name == "Symbol(Clone)"));
        Assert.Equal(0.1f, Time.timeScale, 3);
        Assert.Equal("Damage x 100%", SkillPower);

        int frame = 0;
        TapAtFrame(ref frame, 30);
        Assert.Equal("Perfect", HitMsg);
        Assert.Equal("Damage x 116.7%", SkillPower);                  // 1 of 6
        TapAtFrame(ref frame, 47);
        Assert.Equal("Great", HitMsg);
        Assert.Equal("Damage x 129.2%", SkillPower);
        for (; frame < 67; frame++) StandIn.Frame(Player.FrameTime);   // the third passes the end
        Assert.Equal("Miss", HitMsg);
        TapAtFrame(ref frame, 80);                                     // the long note
        Assert.Equal("Damage x 131.7%", SkillPower);

        List<EnemyUnit> near = Game.GetNearEnemys(16).Cast<EnemyUnit>().ToList();
        Assert.NotEmpty(near);
        WaitUntil(() => !symbols.activeSelf, 3);
        Player.Wait(0.5f);                                             // the attack's lead-in, slowed
        Assert.Equal(1, Time.timeScale);
        Assert.All(near, e => Assert.True(e.isDead));
    }

    [Fact]
    public void TheBossStopsTheMarchItsDeathEndsTheFightAndItsChestBringsTheWinMenu()
    {
        StartRun("Den");
        WaitUntil(() => Game.isFighting, 8);
        EnemyBoss boss = Enemys.Boss;
        Assert.IsType<EnemyBoss_Dragon>(boss);
        Assert.False(Game.isForward);
        Assert.Equal("Street", Music.CurrentMusicName);
        EnemyTeam sleeping = Run.EnemySys.Create(MainScene.FirstGroup.Stages[0].EnemyTeams[0], new Vector3(60, 2, 0));
        Assert.False(Run.WinMenu.gameObject.activeSelf);

        for (float t = 0; t < 20 && !boss.isDead; t += Player.FrameTime)
        {
            if (ManaSystem.Mana >= 0.3f) PlayWeaponSkill();
            else StandIn.Frame(Player.FrameTime);
        }
        Assert.True(boss.isDead);
        Assert.True(sleeping.isAllDead);
        Assert.Equal(0, Enemys.Count);
        Assert.Null(Music.CurrentMusicName);
        GameObject chest = boss.Chest.gameObject;
        Assert.True(chest.activeInHierarchy);
        Assert.False(Run.WinMenu.gameObject.activeSelf);

        // The boss chest: coins, and nine times in ten an equipment of the first boss group too.
        Func<int> money = () => MainData.Money + Player.Find("Game/Coins").GetComponentsInChildren<Coin>().Sum(c => c.Value);
        List<Data_Equip> drops = ItemUnlock.GetEquipInfo(1);
        Assert.All(drops, e => Assert.False(e.Unlock));
        int before = money();
        Vector2 at = OnScreen(chest.transform.position);
        Assert.InRange(at.x, 0, 1600);
        Player.Tap(at.x, at.y);
        int coins = money() - before;
        if (drops.Any(e => e.Unlock)) Assert.InRange(coins, 150 + 10, 249 + 19);
        else Assert.InRange(coins, 450 + 10, 849 + 19);
        Assert.True(Run.WinMenu.gameObject.activeSelf && Run.WinMenu.ExitBtn.activeSelf);
        Assert.Equal("Next group", TextAt("Game/GameUI/WinMenu/Buttons/Next/Text"));
        Image icon = Run.WinMenu.EquipIcons[0];
        Assert.Equal(drops[0].Unlock ? Color.white : Color.black, icon.color);

        Player.Call("Game/GameUI/WinMenu", "BossWinMenu.Btn_Next", null);
        Player.Wait(2.5f);
        Assert.False(Run.WinMenu.gameObject.activeSelf);
        Assert.Same(MainScene.FirstGroup.NextGroup, Run.Group);
        Assert.Equal("Meadow", Run.Stage.name);
        Assert.True(Game.isForward);
        Assert.Equal("Go", Music.CurrentMusicName);
    }

    [Fact]
    public void ATouchTheSystemCancelsFreesTheSymbolsForTheNextFinger()
    {
        StartRun(null);
        Application.platform = RuntimePlatform.Android;
        ManaSystem.Mana = 1;
        Player.Call(WeaponButton, "Btn_Use", null);
        Vector2 at = new Vector2(800, 800);
        Player.Wait(1);
        TouchFrame(0, TouchPhase.Began, at);
        Assert.Equal("Perfect", HitMsg);
        TouchFrame(0, TouchPhase.Canceled, at);
        Player.Wait(0.5f);
        TouchFrame(1, TouchPhase.Began, at);
        Assert.Equal("Great", HitMsg);
    }

    /// <summary>Records the power the end of the symbols gives its skill.</summary>
    class PowerRecorder : AttackEvent
    {
        public float Power = -1;
        public override void DoEvent(float power) { Power = power; }
    }

    [Fact]
    public void APressIsGradedByWhereTheNoteIsLongNotesTakeRepeatedHitsAndTheScoreSetsThePower()
    {
        FallingSystem.GroupRespond = null;
        LoadMainScene();
        Player.Wait(0.1f);
        var group = Make<FallingSymbolGroup>("Group");
        var note = group.gameObject.AddComponent<FallingSymbolEvent>();
        FallingSymbolEvent.SymbolMsg msg = note.Message;
        msg.Perfect.Msg = "Perfect"; msg.Great.Msg = "Great"; msg.Good.Msg = "Good"; msg.Bad.Msg = "Bad"; msg.Miss.Msg = "Miss";
        var recorder = group.gameObject.AddComponent<PowerRecorder>();
        recorder.MinPower = 1;
        recorder.MaxPower = 3;
        group.SkillEvent = recorder;
        for (int i = 0; i < 8; i++) group.symbols.Add(new FallingSymbolQueue(note, FallingSymbolType.Single, 0));
        group.symbols.Add(new FallingSymbolQueue(note, FallingSymbolType.Long, 2));   // a body 1 long, behind its front
        FallingSymbolRespond respond = group.AddFallingSystem();
        Assert.Equal(11, group.Length);

        // Note i starts at -0.175 - 0.5 i and moves 1/30 a frame: the windows are centred on 0.825.
        var grades = new List<string>();
        int frame = 0;
        foreach (int at in new[] { 30, 43, 62, 72, 93, 100, 124 })    // at 0.825 0.758 0.892 0.725 0.925 0.658 0.958
        {
            TapAtFrame(ref frame, at);
            grades.Add(HitMsg);
        }
        Assert.Equal(new[] { "Perfect", "Great", "Great", "Good", "Good", "Bad", "Bad" }, grades);
        Assert.Equal(3, respond.Score, 3);
        Assert.Equal("Damage x 154.5%", SkillPower);                   // 1 + 2 * 3 / 11

        for (; frame < 142; frame++) StandIn.Frame(Player.FrameTime);    // the eighth, never pressed, passes 1
        Assert.Equal("Miss", HitMsg);
        Assert.Equal(3, respond.Score, 3);

        TapAtFrame(ref frame, 145);                                    // the long note's front at 0.658: Bad, it stays
        Assert.Equal("Bad", HitMsg);
        foreach (int at in new[] { 150, 160, 170, 180 }) TapAtFrame(ref frame, at);   // front 0.825 to 1.825: 4 hits
        Assert.Equal(3 + 4 * 0.15f, respond.Score, 3);
        MsgDisplayer.Display("HitMsg", "");
        TapAtFrame(ref frame, 185);             // its back at 0.992, past 0.95: Bad; then it goes at 1, no Miss
        Assert.Equal("Bad", HitMsg);
        Assert.Equal(3.6f, respond.Score, 3);

        WaitUntil(() => recorder.Power >= 0, 3);
        Assert.Equal(1 + 2 * 3.6f / 11, recorder.Power, 3);
    }
}
