/*
 * Drives the game through its scene frame by frame. Tests start a run from the street or straight
 * on a stage, wait with Player.Wait or WaitUntil, and read shared statics such as Game, Allys,
 * Enemys and MainData. The first tests follow a whole run: start, march and fight, stage order,
 * pause and defeat. The later tests build single pieces with Make, or load the scene and hit units
 * through Hit, to check the number rules of team HP, stage draws, buffs, moves and traps. Some
 * tests clear statics such as Game.isFighting or BuffSystem.Buffs first, because static fields
 * keep their values from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The stage run: started from the street's Teleport button, the march and fight, the
/// stage order, pause and game over; then the rules the run rests on.</summary>
public class RunTests : GameTest
{
    /// <summary>
    /// Shortcut to the Game component on the main scene. It is static so that the static Hit helper
    /// can use it as the source of a hit.
    /// </summary>
    static Game Run { get { return MainScene.GameMain; } }
    /// <summary>
    /// Finds a stage by its child name under the first stage group, so that assertions can compare
    /// the running stage by reference.
    /// </summary>
    static Data_Stage Stage(string name) { return MainScene.FirstGroup.transform.Find(name).GetComponent<Data_Stage>(); }

    /// <summary>The Teleport building's start button, pressed in the street.</summary>
    void StartRun()
    {
        EnterStreet();
        // Calls GameStart on the Game object with no argument, as the street's button does.
        Player.Call("Game", "GameStart", null);
    }

    [Fact]
    public void TheStartButtonInTheStreetBeginsARunOnTheFirstStage()
    {
        EnterStreet();
        Assert.True(MainScene.Street.gameObject.activeSelf);

        Player.Call("Game", "GameStart", null);
        // The checks below are read after 1.5 s of frames, by which time the street is hidden and
        // the first stage is set up.
        Player.Wait(1.5f);

        Assert.False(MainScene.Street.gameObject.activeSelf);
        Assert.True(Game.isGameStart && Run.UI.enabled);
        Assert.Same(Stage("Meadow"), Run.Stage);
        Assert.Equal(1, Game.StageLevel);
        Assert.Equal(0, Game.BossLevel);
        // The squad is made of ten ally units, and the meadow brings three enemies.
        Assert.Equal(10, Allys.Units.Count);
        Assert.Equal(3, Enemys.Count);
        Assert.Equal("Meadow", TextAt("Game/GameUI/Msg/StageTitle"));
    }

    [Fact]
    public void TheSquadMarchesMeetsTheEnemyTeamAndBeatsIt()
    {
        StartRun();
        WaitUntil(() => Game.isFighting, 8);
        EnemyTeam team = Run.EnemySys.Teams[0];
        Assert.True(MainScene.Squad.Focus.x > 4);   // marched from x 2

        // The squad is left to fight on its own, with up to 15 s allowed.
        WaitUntil(() => team.isAllDead, 15);
        Assert.All(team.EnemyUnits, u => Assert.True(u.HP <= 0));
        Assert.All(team.EnemyUnits, u => Assert.Equal("Dead", u.GetComponent<UnitSkin>().BaseFace));   // the face they died with
        Assert.Equal(0, Enemys.Count);
        // At least one ally team must have taken damage during the fight.
        Assert.Contains(Allys.Teams, t => t.HP < t.maxHP);
        WaitUntil(() => MainData.Money > 0, 5);     // the coins they dropped, picked up
        float x = MainScene.Squad.Focus.x;
        WaitUntil(() => MainScene.Squad.Focus.x > x + 4, 6);   // and marches on
        Assert.False(Game.isFighting);
    }

    [Fact]
    public void TheNextStageComesOnItsOwnAndAButtonStageWaitsForTheButton()
    {
        StartRun();
        // PlusRate 1 makes every draw after a normal stage a plus stage, as the draw test below
        // shows, and that is how the camp comes next.
        MainScene.FirstGroup.PlusRate = 1;   // the camp comes right after the meadow
        WaitUntil(() => Run.Stage.name == "Camp", 40);
        Player.Wait(1.5f);
        Assert.Equal(2, Game.StageLevel);
        Assert.Equal("Camp: press Next when ready", TextAt("Game/GameUI/Msg/StageTitle"));
        Assert.True(Run.NextStageMenu.activeSelf);
        // A stage that waits for its button holds every ally unit at the left, below x 1.
        Assert.True(Allys.Units.All(u => u.transform.position.x < 1));

        // Three more seconds change nothing, because the camp does not move on by itself.
        Player.Wait(3);
        Assert.Same(Stage("Camp"), Run.Stage);
        Assert.True(Allys.Units.All(u => u.transform.position.x < 1));

        Player.Call("Game", "NextStage", null);
        Player.Wait(2.5f);
        Assert.Same(Stage("Meadow"), Run.Stage);
        // The level counts every stage played, plus stages included: meadow 1, camp 2, meadow 3.
        Assert.Equal(3, Game.StageLevel);
        Assert.False(Run.NextStageMenu.activeSelf);
        Assert.Equal(3, Enemys.Count);
    }

    [Fact]
    public void PauseStopsTimeAndPlayResumesIt()
    {
        StartRun();
        Player.Wait(3);
        // Escape is read as the pause key, and the asserts show what it switches.
        Player.Key(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Run.PauseUI.gameObject.activeSelf && !Run.UI.gameObject.activeSelf);
        Vector3 focus = MainScene.Squad.Focus;
        float time = Time.time;
        Player.Wait(2);
        // With timeScale at 0, Time.time stands still over two seconds of frames and the squad
        // focus does not move.
        Assert.Equal(time, Time.time);
        Assert.Equal(focus, MainScene.Squad.Focus);

        Player.Call("Game", "Play", null);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Run.UI.gameObject.activeSelf && !Run.PauseUI.gameObject.activeSelf);
        Player.Wait(2);
        // Time.time must have moved almost the full 2 s, and 1.9 leaves room for frame rounding.
        Assert.True(Time.time > time + 1.9f);
        Assert.NotEqual(focus, MainScene.Squad.Focus);
    }

    [Fact]
    public void WhenEveryAllyDiesTheLoseMessageShowsAndLeavingSavesTheMoney()
    {
        EnterStreet();
        MainData.Money = 250;
        // Money is set before the run so that the save written on leaving carries a known,
        // non-zero amount.
        Run.GameStart(Stage("Den"), true);   // a run that has reached the boss
        WaitUntil(() => Game.isGameOver, 30);
        Assert.True(Allys.Units.All(u => u.isDead));
        // IsInvoking is false, so no further ForwardEvent call is queued.
        Assert.False(Run.IsInvoking("ForwardEvent"));   // the march and fight loop has stopped
        Assert.True(Run.LoseDisplayer.gameObject.activeSelf);
        Assert.Equal("Your squad has fallen.", TextAt("Game/GameUI/Lose/Text"));

        int money = MainData.Money;
        Player.Call("Game", "ExitGame", null);
        Player.Wait(1.5f);
        Assert.True(MainScene.Street.gameObject.activeSelf);
        Assert.False(Game.isGameStart);
        Assert.Empty(Allys.Units);
        // Money is zeroed before Load, so the value read back can only come from the saved data.
        MainData.Money = 0;
        MainData.Load();
        Assert.Equal(money, MainData.Money);
    }

    [Fact]
    public void PlusStagesComeNeitherFirstNorTwiceInARowAndABossFollowsThreeNormalStages()
    {
        // Builds a fresh group with one stage of each kind, named N, P and B, and joins the names
        // of n draws, so an order reads as a string.
        Func<float, int, string> draws = (rate, n) =>
        {
            var group = Make<StageGroup>("Group");
            group.Stages = new List<Data_Stage> { Make<Data_Stage>("N") };
            group.PlusStages = new List<Data_Stage> { Make<Data_Stage>("P") };
            group.BossStages = new List<Data_Stage> { Make<Data_Stage>("B") };
            group.PlusRate = rate;
            return string.Concat(Enumerable.Range(0, n).Select(i => group.GetNextStage().name));
        };

        // At rate 0 no plus stage comes, and a boss closes every three normal stages.
        Assert.Equal("NNNBNNNB", draws(0, 8));
        // At rate 1 a plus stage follows each normal stage but never a boss. Plus stages don't
        // count toward the three before the boss, giving N P N P N P B N P N.
        Assert.Equal("NPNPNPBNPN", draws(1, 10));
        // 400 draws at rate 0.5 give a long random order to test the rules below.
        string order = draws(0.5f, 400);
        Assert.Contains("P", order);
        // A plus stage never opens the order, never follows another plus stage and never follows a
        // boss.
        Assert.False(order.StartsWith("P") || order.Contains("PP") || order.Contains("BP"));
        string withoutPlus = order.Replace("P", "");
        // With the plus stages taken out, the order must be exactly NNNB repeated and cut to its
        // length.
        Assert.Equal(string.Concat(Enumerable.Repeat("NNNB", 100)).Substring(0, withoutPlus.Length), withoutPlus);
    }

    /// <summary>The scene with its Starts run, and a run on the meadow whose enemy team is awake.</summary>
    void RunOnTheMeadow()
    {
        // Game.isFighting is static and may still be set by an earlier test, so it is cleared
        // before the scene loads.
        Game.isFighting = false;
        LoadMainScene();
        Player.Wait(0.1f);
        // With no arguments the run starts on the meadow, and the 1.1 s wait gives its enemy team
        // time to wake.
        Run.GameStart();
        Player.Wait(1.1f);
    }

    static void Hit(TargetableObject target, float damage)
    {
        // Min and max damage are equal, so each hit deals a fixed amount before Def and buffs cut
        // it.
        OnUnitGetHit.Main(new HitInfo(Run, target) { damage = new Damage(damage, damage) });
    }

    [Fact]
    public void TheTeamSharesOneHpPoolReducedByDefAndBuffsAndEachSliceCrossedKillsAUnit()
    {
        LoadMainScene();
        Player.Wait(0.1f);
        MainScene.Squad.LoadTeam();
        AllyTeam front = AllyTeam.Front;   // HP 60 in three slices of 20, Def 0.1
        AllyUnit first = front.Units[0];

        // Def cuts the hit to 10 × 0.9 = 9, leaving 51. That is still above 40, so all three units
        // live.
        Hit(first, 10);
        Assert.Equal(51, front.HP, 3);
        Assert.Equal(3, front.Count);
        // 18 damage takes the pool to 33, below the 40 that ends the first slice, so one unit
        // dies, and here it is the unit that was hit.
        Hit(first, 20);
        Assert.Equal(33, front.HP, 3);
        Assert.Equal(2, front.Count);
        Assert.True(first.isDead);
        Hit(first, 100);                   // a dead unit takes nothing
        Assert.Equal(33, front.HP, 3);

        front.BuffDamageReduction = 0.5f;
        // The buff applies after Def: 20 × 0.9 × 0.5 = 9, taking the pool from 33 to 24.
        Hit(front.Units[1], 20);
        Assert.Equal(24, front.HP, 3);
        front.BuffDamageReduction = 5;     // capped at 99.9%
        // With the reduction capped at 0.999, 1000 × 0.9 × 0.001 = 0.9, taking the pool from 24 to
        // 23.1.
        Hit(front.Units[1], 1000);
        Assert.Equal(23.1f, front.HP, 3);
        front.BuffDamageReduction = 0;
        // 30 × 0.9 = 27 takes 23.1 below both 20 and 0.
        Hit(front.Units[1], 30);           // crosses two slices: both living units die
        Assert.True(front.isAllDead);

        var wall = Make<Data_Class>("Wall");
        wall.BaseType = MainScene.Unit;
        wall.HP = 60;
        wall.Def = 2;                      // capped at 99.9% too
        wall.Atk = new Damage(1, 1) { TypeTag = new List<DamageTag>() };
        AllyTeam.Back.SetTeam(wall);
        // The class's Def of 2 is capped at 0.999 as well: 1000 × 0.001 = 1, taking the pool from
        // 60 to 59.
        Hit(AllyTeam.Back.Units[2], 1000);
        Assert.Equal(59, AllyTeam.Back.HP, 3);
    }

    [Fact]
    public void AnEnemyHitUntilDeadDiesThroughOnUnitDieAndDropsLoot()
    {
        RunOnTheMeadow();
        EnemyTeam team = Run.EnemySys.Teams[0];
        Assert.True(team.gameObject.activeSelf);
        // Ten allies and three enemies are registered as targets, and All gives their sum.
        Assert.Equal(10, TargetableObject.GetTargetableObjects(TargetType.Ally).Count);
        Assert.Equal(3, TargetableObject.GetTargetableObjects(TargetType.Enemy).Count);
        Assert.Equal(13, TargetableObject.GetTargetableObjects(TargetType.All).Count);

        EnemyUnit enemy = team.EnemyUnits[0];
        Hit(enemy, 4);
        Hit(enemy, 4);
        // Two hits of 4 leave 2 HP, so the third takes the enemy below zero.
        Assert.Equal(2, enemy.HP, 3);
        Assert.False(enemy.isDead);
        Hit(enemy, 4);
        Assert.True(enemy.isDead);
        // Death turns off the unit's AIFight and takes it out of both the enemy count and the
        // enemy target list. The team is not all dead while any member lives.
        Assert.False(enemy.GetComponent<AIFight>().enabled);
        Assert.Equal(2, Enemys.Count);
        Assert.Equal(2, TargetableObject.GetTargetableObjects(TargetType.Enemy).Count);
        Assert.False(team.isAllDead);

        Enemys.KillAll();
        Assert.Equal(0, Enemys.Count);
        Assert.True(team.isAllDead);
        Assert.Empty(TargetableObject.GetTargetableObjects(TargetType.Enemy));
        // Loot may be coins under Game/Coins, runes or food, so the check adds up all three.
        int loot = Player.Find("Game/Coins").transform.childCount
            + UnityEngine.Object.FindObjectsOfType<Rune>().Length + UnityEngine.Object.FindObjectsOfType<Food>().Length;
        Assert.True(loot > 0);
    }

    [Fact]
    public void MessagesOnAChannelReplaceEachOtherAndClearOnlyTheirChannel()
    {
        LoadMainScene();
        Player.Wait(0.1f);
        // Each channel holds one message, so the second HitMsg replaces Good with Perfect instead
        // of adding a line.
        MsgDisplayer.Display("StageTitle", "Meadow");
        MsgDisplayer.Display("HitMsg", "Good");
        MsgDisplayer.Display("HitMsg", "Perfect", Color.yellow);
        Transform msg = Player.Find("Game/GameUI/Msg").transform;
        Assert.Equal(new[] { "Meadow", "Perfect" }, msg.GetComponentsInChildren<Text>().Select(t => t.text));

        MsgDisplayer.Clear("HitMsg");
        // Clearing a channel that has no message leaves the others as they were.
        MsgDisplayer.Clear("Nothing");
        Player.Wait(0.1f);
        Assert.Equal(new[] { "Meadow" }, msg.GetComponentsInChildren<Text>().Select(t => t.text));
    }

    [Fact]
    public void ABuffRaisesTheSquadsDamageUntilItsTimeRunsOut()
    {
        EnterStreet();                     // past the title march, which loads its own squad
        MainScene.Squad.LoadTeam();
        // BuffSystem.Buffs is a static list, so it is emptied first.
        BuffSystem.Buffs.Clear();
        Data_Buff power = Player.Find("Game/Runes").GetComponent<RuneSystem>().Runes[0].AddBuffs[0];   // Dmg +0.2 for 10 s

        BuffSystem.Add(power);
        Player.Wait(5);
        BuffSystem.Add(power);             // stacks and starts its time again
        Assert.Single(BuffSystem.Buffs);
        // Two stacks of +0.2 give a damage scale of 1 + 0.4 = 1.4.
        Assert.Equal(1.4f, AllyUnit.Hero.DamageScale, 3);
        // The restart at 5 s moves the end to 15 s: the buff is still there at 14.5 s and gone at
        // 15.1 s.
        Player.Wait(9.5f);
        Assert.Single(BuffSystem.Buffs);
        Player.Wait(0.6f);
        Assert.Empty(BuffSystem.Buffs);
        Assert.Equal(1, AllyUnit.Hero.DamageScale, 3);
    }

    [Fact]
    public void AMoveOrderEndsOnItsTarget()
    {
        LoadMainScene();
        Player.Wait(0.1f);
        MainScene.Squad.LoadTeam();
        AllyUnit hero = AllyUnit.Hero;
        Vector3 target = hero.transform.position + new Vector3(3, 0, 0);
        hero.Move(target, 1, 0.7f);        // a hop of 0.63 s: 18.9 frames
        Player.Wait(1);
        // The hop's length is not a whole number of frames, yet the unit ends exactly on the
        // target x.
        Assert.Equal(target.x, hero.transform.position.x, 3);
    }

    [Fact]
    public void TrapDamageGrowsWithTheStageLevel()
    {
        var traps = Make<TrapSystem>("Traps");
        var spikes = Make<Trap>("Spikes");
        spikes.Dmg = new Damage(10, 10) { TypeTag = new List<DamageTag>() };
        var stage = Make<Data_Stage>("Stage");
        stage.Length = 40;
        stage.TrapObjects.Add(new Data_Stage.TrapObj { CreateObject = spikes, CountMin = 2, CountMax = 3 });
        Data_Stage.UnlimitedGrowAtk = 0.1f;
        Func<int, float[]> load = level =>
        {
            traps.Clear();
            StandIn.Frame(Player.FrameTime);   // the old traps go at the frame's end
            Game.StageLevel = level;
            traps.LoadTrap(stage);
            return traps.GetComponentsInChildren<Trap>().Select(t => t.Dmg.Max).ToArray();
        };

        // The values fit 10 × (AtkScale + 0.1 × (level − 1)): 10 at level 1, 12 at level 3, and 22
        // at level 3 with AtkScale 2.
        Assert.Equal(new[] { 10f, 10f }, load(1));
        Assert.Equal(new[] { 12f, 12f }, load(3));
        stage.AtkScale = 2;
        Assert.Equal(new[] { 22f, 22f }, load(3));
    }
}
