/*
 * Checks small rules against the game's shared statics or components built with Make. The slowest
 * BulletTime key sets Time.timeScale, and a view shown with DisplayAndSetBack goes back to the
 * view it hid. A hero's getters add up what it wears, a TimeEvent callback may schedule another,
 * an Xml leaf keeps its attributes, and a WeightDice indexer updates a face it already has.
 */
using Meltenix.Event;
using Meltenix.Transcoding;
using UnityEngine;
using Xunit;

/// <summary>Rules of the game's own services and data that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void BulletTimeSlowestKeyWinsUntilCancelled()
    {
        // Time.timeScale follows the smallest value across keys: 0.1 and 0 give 0, and cancelling
        // Pause leaves 0.1. Setting Falling again replaces its 0.1 with 0.25 rather than keeping
        // the lower value.
        BulletTime.SetValue("Falling", 0.1f);
        BulletTime.SetValue("Pause", 0);
        Assert.Equal(0, Time.timeScale);
        BulletTime.Cancel("Pause");
        Assert.Equal(0.1f, Time.timeScale);
        BulletTime.SetValue("Falling", 0.25f);
        Assert.Equal(0.25f, Time.timeScale);
        BulletTime.CancelAll();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DisplayAndSetBackThenBackPevReturnsToTheFirstView()
    {
        var team = Make<UI_View>("Team");
        var unit = Make<UI_View>("Unit");
        // The unit view starts hidden so that the switch has something to show.
        unit.gameObject.SetActive(false);

        unit.DisplayAndSetBack(team);
        Assert.True(unit.gameObject.activeSelf && !team.gameObject.activeSelf);
        unit.BackPev();
        Assert.True(team.gameObject.activeSelf && !unit.gameObject.activeSelf);
    }

    [Fact]
    public void HeroStatsAddWhatItWears()
    {
        var hero = Make<Data_Hero>("Hero");
        // The expected values fit sums such as Max (4 + 2) × 1.5 = 9, Min (2 + 2) × 1.5 = 6, HP
        // 100 + 20 + 20 and Def 0.1 + 0.05 + 0.05, with the ring counted once for each slot it
        // fills.
        hero.HP = 100; hero.Def = 0.1f; hero.Hps = 1; hero.Atk.Max = 4; hero.Atk.Min = 2;
        var weapon = Make<Data_EquipWeapon>("Sword");
        weapon.AttackSpeed = 2; weapon.dmg.Max = weapon.dmg.Min = 2; weapon.atkMultiple = 0.5f; weapon.GoldFind = 0.2f;
        var ring = Make<Data_EquipAdornment>("Ring");
        ring.addHp = 20; ring.def = 0.05f; ring.spdMultiple = 0.5f; ring.MPR = 0.1f; ring.HPR = 0.02f; ring.CDR = 0.1f;
        hero.Weapon = weapon; hero.Adornment1 = ring; hero.Adornment2 = ring;

        Damage atk = hero.GetAtk();
        Assert.Equal(9, atk.Max, 3);
        Assert.Equal(6, atk.Min, 3);
        // GetAtk leaves the hero's own Atk at 4, so the totals are worked out without writing back
        // into the hero.
        Assert.Equal(4, hero.Atk.Max);
        Assert.Equal(4, hero.GetHps(), 3);
        Assert.Equal(140, hero.GetHP(), 3);
        Assert.Equal(0.2f, hero.GetDef(), 3);
        Assert.Equal(1.2f, hero.GetGoldFind(), 3);
        Assert.Equal(0.2f, hero.GetMpr(), 3);
        Assert.Equal(0.04f, hero.GetHpr(), 3);
        Assert.Equal(0.2f, hero.GetCDr(), 3);
    }

    class Ticker
    {
        public int pings, tocks;
        void Ping() { pings++; TimeEvent.Add(this, 0.1f, "Ping"); }
        void Tock() { tocks++; }
    }

    [Fact]
    public void TimerCallbackCanAddATimer()
    {
        var ticker = new Ticker();
        TimeEvent.Add(ticker, 0.1f, "Ping");
        // Tock is added only once, with the extra flag, and still fires in each of the five
        // frames. Ping keeps going only because it adds itself again inside its own callback.
        TimeEvent.Add(ticker, 0.1f, "Tock", true);
        for (int i = 0; i < 5; i++) StandIn.Frame(0.1f);
        Assert.Equal(5, ticker.pings);
        Assert.Equal(5, ticker.tocks);
    }

    [Fact]
    public void LeafElementKeepsItsAttributes()
    {
        var xml = new Xml("<story><line who=\"Narrator\"/></story>");
        Assert.Equal("Narrator", (string)xml["line"].Attributes["who"]);
        Assert.Null(xml["line"]["answer"]);
    }

    [Fact]
    public void DiceFindsAnEqualFace()
    {
        var dice = new WeightDice<int>();
        dice.Add(7, 1);
        dice[7] = 3;
        Assert.True(dice.Contains(7));
        Assert.Equal(3, dice[7]);
    }
}
