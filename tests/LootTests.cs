using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Loot and stage props (issue 12: J14, J15) on the Yard group, by taps and swipes on the
/// screen; then the rules they rest on: the coin split, the rune's cost and life, the chest's price.</summary>
public class LootTests : GameTest
{
    static Game Run { get { return MainScene.GameMain; } }
    static T Prop<T>(string name) where T : Component { return Player.Find(name + "(Clone)").GetComponent<T>(); }
    static int CoinValue(Transform coins) { return coins.GetComponentsInChildren<Coin>().Sum(c => c.Value); }
    static float SquadHP { get { return Allys.Teams.Sum(t => t.HP); } }

    /// <summary>The Yard, started past the title march (which loads its own squad): the guards
    /// are awake and stand at the right edge.</summary>
    void StartYard()
    {
        BuffSystem.Buffs.Clear();
        EnterStreet();
        Run.TrapSys.Clear();                 // its static list keeps the traps of earlier tests
        Run.GameStart(MainScene.YardGroup, true);
        Player.Wait(1.5f);
    }

    /// <summary>The scene with its Starts run and a run on the meadow begun: Game.main.Stage is set.</summary>
    void RunOnTheMeadow()
    {
        Game.isFighting = false;
        ViewTouch.isTouchable = true;
        LoadMainScene();
        Player.Wait(0.1f);
        Run.GameStart();
        Player.Wait(1.1f);
    }

    static Vector3 Screen(Vector3 world) { return MainScene.MainCam.WorldToScreenPoint(world); }

    void TapAt(Vector3 world)
    {
        Vector3 p = Screen(world);
        Player.Tap(p.x, p.y);
    }

    void DragWorld(Vector3 from, Vector3 to, float seconds)
    {
        Vector3 a = Screen(from), b = Screen(to);
        Player.Drag(a.x, a.y, b.x, b.y, seconds);
    }

    /// <summary>A quick swipe across the object, left to right.</summary>
    void SwipeOver(Component target)
    {
        Vector3 p = target.transform.position;
        DragWorld(p + Vector3.left * 0.4f, p + Vector3.right * 0.4f, 0.1f);
    }

    [Fact]
    public void J14_CoinsRunesFoodChestsEquipmentAndTheCrystalGoToTheSquad()
    {
        MainData.Money = 50;
        StartYard();
        Assert.Equal("Yard", Run.Stage.name);

        // The car runs the guards over; their coins fly to the squad.
        TapAt(Prop<CoalCar>("CoalCar").transform.position + Vector3.up * 0.6f);
        WaitUntil(() => Run.EnemySys.Teams[0].isAllDead, 3);
        Transform coins = Player.Find("Game/Coins").transform;
        Assert.True(coins.childCount > 0);
        WaitUntil(() => coins.childCount == 0, 8);
        Assert.True(MainData.Money > 50);

        // A chest too dear stays shut; one the squad can pay for opens and spills its loot.
        MainData.Money = 50;
        var dear = Prop<Chest>("GoldChest");
        var chest = Prop<Chest>("Chest");
        var runesBefore = UnityEngine.Object.FindObjectsOfType<Rune>();
        var foodBefore = UnityEngine.Object.FindObjectsOfType<Food>();
        TapAt(dear.transform.position + Vector3.up * 0.4f);
        Assert.Equal(50, MainData.Money);
        Assert.Same(dear.Img_Close, dear.GetComponent<SpriteRenderer>().sprite);
        TapAt(chest.transform.position + Vector3.up * 0.4f);
        Assert.Equal(40, MainData.Money);
        Assert.Same(chest.Img_Open, chest.GetComponent<SpriteRenderer>().sprite);
        Assert.True(CoinValue(coins) >= 10);
        Player.Wait(1);
        var runes = UnityEngine.Object.FindObjectsOfType<Rune>().Except(runesBefore).ToList();
        Rune rare = runes.Single(r => r.AddBuffs[0].name == "Fury");
        Rune plain = runes.Single(r => r != rare);
        Food food = UnityEngine.Object.FindObjectsOfType<Food>().Except(foodBefore).Single();

        // Food heals every team by a fifth of its HP, up to the top of its living slice.
        AllyTeam.Front.HP = 25;              // of 60, three units: the slice tops at 40
        AllyTeam.Center.HP = 55;
        SwipeOver(food);
        Assert.Equal(37, AllyTeam.Front.HP, 3);
        Assert.Equal(60, AllyTeam.Center.HP, 3);

        // Without mana a rune stays; the crystal gives 35 mana, then cools down.
        ManaSystem.Mana = 0.2f;
        SwipeOver(plain);
        Assert.True(plain != null && ManaSystem.Mana < 0.21f);
        var crystal = Prop<Crystal>("Crystal");
        float mana = ManaSystem.Mana;
        TapAt(crystal.transform.position);
        Assert.InRange(ManaSystem.Mana - mana, 0.35f, 0.36f);
        mana = ManaSystem.Mana;
        TapAt(crystal.transform.position);
        Assert.InRange(ManaSystem.Mana - mana, 0, 0.01f);

        // With it the rare rune is taken (for 50 mana): its buff (damage x1.5) holds for its time.
        mana = ManaSystem.Mana;
        SwipeOver(rare);
        Player.Wait(0.1f);
        Assert.True(rare == null);
        Assert.InRange(mana - ManaSystem.Mana, 0.48f, 0.5f);   // less the mana regained meanwhile
        Assert.Equal(1.5f, AllyUnit.Hero.DamageScale, 3);
        Player.Wait(10);
        Assert.Empty(BuffSystem.Buffs);
        Assert.Equal(1, AllyUnit.Hero.DamageScale, 3);

        // The equipment chest and a dropped item unlock their equipment at once.
        var equipChest = Prop<EquipChest>("EquipChest");
        Assert.False(equipChest.Equip.Unlock);
        TapAt(equipChest.transform.position + Vector3.up * 0.4f);
        Assert.True(equipChest.Equip.Unlock);
        Game.BossLevel = 1;
        OnDropEquip.Main(new Vector3(10, 3, 0));   // as the boss chest does
        Assert.Single(ItemUnlock.GetEquipInfo(1), e => e.Unlock);
        Assert.Equal("EquipObject(Clone)", Player.Find("Game/Supports").transform.GetChild(0).name);
    }

    static TargetableObject LockTarget(AllyUnit unit)
    {
        var field = typeof(AIFight).GetField("LockTarget", BindingFlags.NonPublic | BindingFlags.Instance);
        return (TargetableObject)field.GetValue(unit.GetComponent<AIFight>());
    }

    [Fact]
    public void J15_PropsHitTheGuardsAndTheHazardsOfThePassHurtAndSummon()
    {
        StartYard();
        var guards = Run.EnemySys.Teams[0].EnemyUnits;
        EnemyUnit first = guards[0];

        // Tapping a guard locks the whole squad on it.
        TapAt(first.transform.position + new Vector3(-0.35f, 0.4f));
        Assert.All(Allys.Units, u => Assert.Same(first, LockTarget(u)));

        // The door over it, lifted and let go, falls on it.
        var door = Prop<Door>("Door");
        DragWorld(door.transform.position + Vector3.up * 1.8f, door.transform.position + Vector3.up * 4.8f, 0.3f);
        Assert.True(door.transform.position.y > 4.5f);
        Player.Wait(1);
        Assert.Equal(2, door.transform.position.y, 3);
        Assert.Equal(7, first.HP, 3);

        // The wheel, flung, runs into it.
        var wheel = Prop<AttackWeel>("Wheel");
        Vector3 at = wheel.transform.position;
        TapAt(at);
        Player.Wait(1);
        Assert.True(wheel.transform.position.x > at.x + 1 && wheel.transform.position.y > at.y + 1);
        Assert.Equal(4, first.HP, 3);

        // The coal car, pushed, rolls through all three.
        TapAt(Prop<CoalCar>("CoalCar").transform.position + Vector3.up * 0.6f);
        WaitUntil(() => guards.All(g => g.isDead), 3);

        // Next: the Pass, where the squad marches by a geyser, a stalactite and the grass.
        Player.Call("Game", "NextStage", null);
        Player.Wait(2.5f);
        Assert.Equal("Pass", Run.Stage.name);
        var geyser = UnityEngine.Object.FindObjectOfType<TrapGeysers>();
        var stalactite = UnityEngine.Object.FindObjectOfType<TrapStalactite>();
        float hp = SquadHP;
        WaitUntil(() => SquadHP < hp, 15);
        Assert.Contains(Allys.Units, u => Mathf.Abs(u.transform.position.x - geyser.transform.position.x) < 1);

        // The stalactite falls (its animation event) on the allies under it.
        float x = stalactite.transform.position.x;
        WaitUntil(() => MainScene.Squad.First.x > x, 10);
        Assert.True(Allys.Units.All(u => u.transform.position.x > geyser.transform.position.x + 1));
        hp = SquadHP;
        stalactite.SendMessage("Play");
        Player.Wait(2.5f);
        Assert.True(SquadHP < hp);

        // The grass calls its enemies when the squad walks in.
        var grass = UnityEngine.Object.FindObjectOfType<EnemyGrass>();
        WaitUntil(() => Run.EnemySys.Teams.Count == 1, 10);
        Assert.Equal("Ambush(Clone)", Run.EnemySys.Teams[0].name);
        Assert.Contains(Allys.Units, u => Mathf.Abs(u.transform.position.x - grass.transform.position.x) < 1.2f);
    }

    [Fact]
    public void ATouchTheSystemCancelsLetsGoOfTheDoor()
    {
        StartYard();
        Application.platform = RuntimePlatform.Android;
        var door = Prop<Door>("Door");
        Vector3 grip = Screen(door.transform.position + Vector3.up * 1.8f), sky = Screen(door.transform.position + Vector3.up * 5);
        TouchFrame(0, TouchPhase.Began, grip);
        TouchFrame(0, TouchPhase.Canceled, grip);
        TouchFrame(0, TouchPhase.Began, sky);   // the same finger, later, far from the door
        TouchFrame(0, TouchPhase.Moved, sky + Vector3.up * 100);
        Assert.Equal(2, door.transform.position.y, 3);
    }

    [Fact]
    public void CoinsSplitIntoGoldSilverAndCopperAfterGoldFind()
    {
        LoadMainScene();
        Player.Wait(0.1f);
        Transform coins = Player.Find("Game/Coins").transform;
        Func<float, int, string> split = (goldFind, value) =>
        {
            PlayerValue.GoldFind = goldFind;
            int before = coins.childCount;
            CoinSystem.CreateCoin(Vector3.zero, value);
            return string.Concat(coins.Cast<Transform>().Skip(before).Select(c => c.name.Substring(0, 1)));
        };

        Assert.Equal("GGSCC", split(1, 27));
        Assert.Equal("GGGSCCCC", split(1.5f, 26));     // 39
        Assert.Equal("CCCC", split(0.5f, 9));          // 4.5 rounds to even
        Assert.Equal("", split(1, 0));
        PlayerValue.GoldFind = 1;
    }

    [Fact]
    public void ARuneCostsItsManaOnlyWhenPaidAndGoesAfterTenSeconds()
    {
        LoadMainScene();
        Player.Wait(0.1f);
        BuffSystem.Buffs.Clear();
        RuneSystem.CreateRune(new Vector3(8, 4, 0));
        RuneSystem.CreateRune(new Vector3(4, 4, 0));
        Rune[] runes = UnityEngine.Object.FindObjectsOfType<Rune>();
        Rune taken = runes[0], left = runes[1];

        ManaSystem.Mana = 1;
        Player.Wait(0.5f);
        taken.OnInputOver();               // a swipe too soon: not yet takeable
        Assert.Equal(1, ManaSystem.Mana, 3);
        Player.Wait(0.5f);
        ManaSystem.Mana = 0.2f;
        taken.OnInputOver();               // too little mana
        Assert.Equal(0.2f, ManaSystem.Mana, 3);
        ManaSystem.Mana = 0.5f;
        taken.OnInputOver();
        Player.Wait(0.1f);
        Assert.True(taken == null);
        Assert.Equal(0.2f, ManaSystem.Mana, 3);
        Assert.Single(BuffSystem.Buffs);

        Player.Wait(8.8f);                 // 9.9 s after it came
        Assert.True(left != null);
        Player.Wait(0.3f);
        Assert.True(left == null);
    }

    [Fact]
    public void AChestOpensOnlyWhenItsPriceIsPaidAndOnlyOnce()
    {
        RunOnTheMeadow();
        var chest = UnityEngine.Object.Instantiate(MainScene.YardGroup.Stages[0].OtherObjects[0].GetComponent<Chest>());
        Player.Wait(0.1f);
        Assert.Equal("10", chest.GetComponentInChildren<TextMesh>().text);
        Transform coins = Player.Find("Game/Coins").transform;
        int loot = CoinValue(coins);

        MainData.Money = 9;
        chest.OnInputDown();
        Assert.Equal(9, MainData.Money);
        Assert.Same(chest.Img_Close, chest.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(loot, CoinValue(coins));

        MainData.Money = 15;
        chest.OnInputDown();
        Assert.Equal(5, MainData.Money);
        Assert.Same(chest.Img_Open, chest.GetComponent<SpriteRenderer>().sprite);
        Assert.Null(chest.GetComponentInChildren<TextMesh>());   // the price is hidden
        Assert.True(CoinValue(coins) >= loot + 10);
        loot = CoinValue(coins);

        MainData.Money = 15;
        chest.OnInputDown();               // empty now: no second payment, no more loot
        Assert.Equal(15, MainData.Money);
        Assert.Equal(loot, CoinValue(coins));
    }
}
