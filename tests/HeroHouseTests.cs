/*
 * These tests drive the hero house through Player calls addressed by object paths, as its buttons
 * would. They check both the views' texts and sprites and the static MainData values that the
 * calls change. OpenHouse loads MainScene, opens the Street screen and calls
 * MainUI.Goto_HeroHouse, with short waits so that frames run between the steps. The last test only
 * loads the scene. Reload builds the scene again, so values read after it must have passed through
 * the saved PlayerPrefs rather than the objects of the first load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The hero house and its views (J5-J9, J24, J25) and the MainData debug gestures (J27).</summary>
public class HeroHouseTests : GameTest
{
    const string House = "UI/HeroHouse";

    /// <summary>The scene, the street opened as MainUI does, and the hero house opened from it.</summary>
    void OpenHouse()
    {
        LoadMainScene();
        Player.Wait(0.1f);
        MainScene.Screens.Open("Street");
        Player.Call("UI", "MainUI.Goto_HeroHouse", null);
        Player.Wait(0.1f);
    }

    /// <summary>
    /// An empty name gives the house object itself. Any other name is a path below it, so
    /// "Talent/Title" reaches a grandchild.
    /// </summary>
    T View<T>(string name) where T : Component { return Player.Find(name == "" ? House : House + "/" + name).GetComponent<T>(); }

    static T Equip<T>(Transform list, string name) where T : Data_Equip { return list.Find(name).GetComponent<T>(); }

    /// <summary>
    /// The reset comes first so that no object of the first load survives. The prefs folder set by
    /// the base class stays the same for the whole test, so the save is still there.
    /// </summary>
    void Reload()
    {
        StandIn.Reset();
        LoadMainScene();
    }

    [Fact]
    public void OpenTheHeroHouseFromTheStreetAndLeaveIt()
    {
        OpenHouse();
        var house = View<HeroHouse>("");
        Assert.True(house.gameObject.activeInHierarchy);
        Assert.Equal("1-3", house.ATK_Con.text);
        Assert.Equal("10%", house.DEF_Con.text);
        Assert.NotNull(house.GetComponentInChildren<UI_DiplayUnit>());
        Assert.False(MainScene.Street.isTouchable);

        // Both handlers are called in turn. The wait lets a frame run before the active flags and
        // the street's touch flag are read.
        Player.Call(House, "HeroHouse.Btn_Exit", null);
        Player.Call("UI", "MainUI.Close_HeroHouse", null);
        Player.Wait(0.1f);
        Assert.False(house.gameObject.activeSelf);
        Assert.False(house.Street.gameObject.activeSelf);
        Assert.True(MainScene.Street.gameObject.activeInHierarchy && MainScene.Street.isTouchable);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void EquipAnotherWeaponAndAnAdornment()
    {
        OpenHouse();
        var axe = Equip<Data_EquipWeapon>(MainScene.Data.WeaponLs, "Axe");
        var amulet = Equip<Data_EquipAdornment>(MainScene.Data.AdornmentLs, "Amulet");
        // Unlocking by hand puts both items into the lists the hero view builds, without a trip
        // through the shop.
        axe.Unlock = amulet.Unlock = true;   // as if bought
        Player.Call(House + "/Team", "Display", null);
        Player.Call(House + "/Team", "Select", House + "/Team/Hero");
        Player.Wait(0.1f);
        var hero = View<ViewerHero>("Hero");
        Assert.Equal("1-3", hero.value_DMG.text);

        // The same path is picked twice. The first pick, before a field is chosen, equips the axe.
        // The second, after Adornment1 is chosen and a wait lets the list rebuild, equips the
        // amulet.
        Player.Call(House + "/Hero", "SelectEquip", House + "/Hero/ItemList/ItemField(Clone)#2");
        Player.Call(House + "/Hero", "SelectEquipField", House + "/Hero/Adornment1");
        Player.Wait(0.1f);
        Player.Call(House + "/Hero", "SelectEquip", House + "/Hero/ItemList/ItemField(Clone)#2");
        Assert.Same(axe, MainData.Hero.Weapon);
        Assert.Same(amulet, MainData.Hero.Adornment1);
        // The hero's values are recomputed from the new gear: damage goes from 1-3 to 3-7.
        Assert.Equal("3-7", hero.value_DMG.text);
        Assert.Equal("80", hero.value_HP.text);
        Assert.Same(axe.Icon, hero.Icon_Weapon.sprite);
        Assert.Same(amulet.Icon, hero.Icon_Adornment1.sprite);
        Assert.Equal("Amulet", hero.EquipInfo_Name.text);

        // The gear is read back by name after the reload, so it must have been saved. Adornment2
        // keeps Ring, which it had before.
        Reload();
        Assert.Equal("Axe", MainData.Hero.Weapon.name);
        Assert.Equal("Amulet", MainData.Hero.Adornment1.name);
        Assert.Equal("Ring", MainData.Hero.Adornment2.name);
    }

    [Fact]
    public void AnEmptySlotShowsNoItem()
    {
        OpenHouse();
        // Clearing the helmet before Display makes the view draw an empty slot. The asserts check
        // that it shows no name and hides the icon, and that no error is logged.
        MainData.Hero.Helmet = null;
        Player.Call(House + "/Team", "Display", null);
        Player.Call(House + "/Team", "Select", House + "/Team/Hero");
        Player.Call(House + "/Hero", "SelectEquipField", House + "/Hero/Helmet");
        var hero = View<ViewerHero>("Hero");
        Assert.Equal("", hero.EquipInfo_Name.text);
        Assert.False(hero.Icon_Helmet.enabled);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void AdornmentZeroFitsBothSlotsAnyOtherOnlyOne()
    {
        OpenHouse();
        Equip<Data_Equip>(MainScene.Data.AdornmentLs, "Amulet").Unlock = true;
        Player.Call(House + "/Hero", "Display", null);
        Player.Call(House + "/Hero", "SelectEquipField", House + "/Hero/Adornment1");
        Player.Wait(0.1f);
        // With Adornment1 chosen, entry #2 is the amulet. The same pick with Adornment2 chosen
        // leaves that slot on Ring, as the asserts below show.
        Player.Call(House + "/Hero", "SelectEquip", House + "/Hero/ItemList/ItemField(Clone)#2");
        Player.Call(House + "/Hero", "SelectEquipField", House + "/Hero/Adornment2");
        Player.Wait(0.1f);
        Player.Call(House + "/Hero", "SelectEquip", House + "/Hero/ItemList/ItemField(Clone)#2");
        Assert.Equal("Amulet", MainData.Hero.Adornment1.name);
        Assert.Equal("Ring", MainData.Hero.Adornment2.name);

        Player.Call(House + "/Hero", "SelectEquipField", House + "/Hero/Adornment1");
        Player.Wait(0.1f);
        // Entry #1 under Adornment1 is Ring. Afterwards Ring sits in both slots as one and the
        // same object, which Assert.Same checks.
        Player.Call(House + "/Hero", "SelectEquip", House + "/Hero/ItemList/ItemField(Clone)#1");
        Assert.Equal("Ring", MainData.Hero.Adornment1.name);
        Assert.Same(MainData.Hero.Adornment1, MainData.Hero.Adornment2);
    }

    [Fact]
    public void BuyWhatMoneyCoversAndNotWhatItDoesNot()
    {
        OpenHouse();
        // 150 covers the axe, and buying it leaves 50. That is not enough for the next entry,
        // Helm, so the disabled buy button shows instead.
        MainData.Money = 150;
        Player.Call(House + "/Shop", "Display", null);
        var shop = View<ViewerShop>("Shop");
        Assert.Equal(4, shop.ItemListArea.childCount);
        Player.Call(House + "/Shop", "SelectItem", House + "/Shop/ItemList/ItemField(Clone)");
        Player.Wait(0.1f);
        Assert.True(shop.But_Enable.activeSelf && !shop.But_Disable.activeSelf);

        Player.Call(House + "/Shop", "BuyItem", null);
        Player.Wait(0.1f);
        var axe = Equip<Data_Equip>(MainScene.Data.WeaponLs, "Axe");
        Assert.Equal(50, MainData.Money);
        Assert.True(axe.Unlock);
        // A bought item leaves the shop list: four entries become three, and none of them refers
        // to the axe any more.
        Assert.Equal(3, shop.ItemListArea.childCount);
        Assert.DoesNotContain(shop.ItemListArea.GetComponentsInChildren<UI_HeroEquidField>(), f => f.Equip == axe);

        Player.Call(House + "/Shop", "SelectItem", House + "/Shop/ItemList/ItemField(Clone)");
        Player.Wait(0.1f);
        Assert.Equal("Helm", shop.EquipInfo_Name.text);
        Assert.True(shop.But_Disable.activeSelf && !shop.But_Enable.activeSelf);

        Reload();
        Assert.True(Equip<Data_Equip>(MainScene.Data.WeaponLs, "Axe").Unlock);
        Assert.Equal(50, MainData.Money);
    }

    [Fact]
    public void TheCenterClassChosenMarchesInTheNextTitle()
    {
        OpenHouse();
        Player.Call(House + "/Team", "Display", null);
        Player.Call(House + "/Team", "Select", House + "/Team/Center");
        Player.Wait(0.1f);
        var unit = View<ViewerUnit>("Unit");
        Assert.Equal("Mage", unit.ClassName.text);
        // UnitSelect marks Archer. SetClass stores that class for the Center slot of
        // MainData.TeamDic and returns to the team view.
        Player.Call(House + "/Unit", "UnitSelect", House + "/Unit/Archer");
        Player.Call(House + "/Unit", "SetClass", null);
        Player.Wait(0.1f);
        Assert.Equal("Archer", MainData.TeamDic["Center"].Name);
        Assert.True(View<ViewerTeam>("Team").gameObject.activeSelf && !unit.gameObject.activeSelf);

        // The 12-second wait lets the title march build the squad. Center's maxHP of 40, against
        // Front's 60, is read from the teams it builds after the reload.
        Reload();
        Player.Wait(12);
        Assert.Equal(40, AllyTeam.Center.maxHP);
        Assert.Equal(60, AllyTeam.Front.maxHP);
    }

    [Fact]
    public void OpenTheTalentView()
    {
        OpenHouse();
        Player.Call(House + "/Talent", "Display", null);
        Player.Wait(0.1f);
        Assert.Equal("Talent", View<Text>("Talent/Title").text);
        Assert.True(View<ViewerTalent>("Talent").gameObject.activeInHierarchy);
    }

    [Fact]
    public void MusicButtonTogglesEveryVolume()
    {
        // All three volumes start at 1, so the first press must mute every one of them and the
        // second press must restore them.
        Music.Volume = Sound.Volume = SoundChick.Volume = 1;
        OpenHouse();
        var music = View<MusicBtn>("Music");
        Player.Call(House + "/Music", "BtnSetVolume", null);
        Assert.True(Music.Volume == 0 && Sound.Volume == 0 && SoundChick.Volume == 0);
        Assert.Same(music.Off, music.icon.sprite);
        Player.Call(House + "/Music", "BtnSetVolume", null);
        Assert.True(Music.Volume == 1 && Sound.Volume == 1 && SoundChick.Volume == 1);
        Assert.Same(music.On, music.icon.sprite);
    }

    [Fact]
    public void LeaveTheGameSavesAndQuits()
    {
        OpenHouse();
        MainData.Money = 7;
        // Opening the leave dialog blocks street touches. Btn_LeaveGame both requests the quit and
        // writes the save, as the HeroG key holding Money=7 shows.
        Player.Call(House + "/LeaveGame", "Display", null);
        Assert.False(MainScene.Street.isTouchable);
        Player.Call(House + "/LeaveGame", "Btn_LeaveGame", null);
        Assert.True(StandIn.QuitRequested);
        Assert.Contains("Money=7", PlayerPrefs.GetString("HeroG"));
    }

    [Fact]
    public void TheTwentySixthCallUnlocksAllOrClearsTheSave()
    {
        LoadMainScene();
        var all = MainScene.Data.GetComponentsInChildren<Data_Equip>();
        // After 25 calls, at least one Data_Equip under the data object is still locked. The 26th
        // call unlocks them all.
        for (int i = 0; i < 25; i++) Player.Call("MainData", "UnlockAllEquip", null);
        Assert.Contains(all, e => !e.Unlock);
        Player.Call("MainData", "UnlockAllEquip", null);
        Assert.All(all, e => Assert.True(e.Unlock));

        // Save writes HeroG first, so the clearing has a key to remove. After 25 calls it is still
        // there and no quit is requested. The 26th call deletes it and requests the quit.
        MainData.Save();
        for (int i = 0; i < 25; i++) Player.Call("MainData", "ClearSaveData_Dep", null);
        Assert.True(PlayerPrefs.HasKey("HeroG") && !StandIn.QuitRequested);
        Player.Call("MainData", "ClearSaveData_Dep", null);
        Assert.False(PlayerPrefs.HasKey("HeroG"));
        Assert.True(StandIn.QuitRequested);
    }
}
