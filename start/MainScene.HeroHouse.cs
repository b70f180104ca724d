// The scene code of the hero house: the house screen under UI with its
// views (team, class picker, hero equipment, shop, talent, leave game) opened through UI_View,
// the music button, the shop's product table (ItemUnlock) and the house's own street.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class MainScene
{
    static void BuildHeroHouse()
    {
        var house = Screens.HeroHouse.GetComponent<HeroHouse>();
        Transform h = house.transform;
        house.ATK_Con.transform.localPosition = new Vector3(-500, 100, 0);
        house.DEF_Con.transform.localPosition = new Vector3(-500, 60, 0);
        house.SPD_Con.transform.localPosition = new Vector3(-500, 20, 0);
        // HeroHouse.OnDisable hides house.Street: the house's own street, not the main one, which
        // Goto_HeroHouse and Close_HeroHouse only turn touch off and on under the house.
        house.Street = NewStreet("HouseStreet", false, 16);
        HouseTitle(h, 400);

        // The archer has fewer HP than the others, so the class chosen for a team shows in its
        // stats; the equipment for sale adds to the hero's.
        Data.DefualTeams[2].HP = 40;
        Data.WeaponLs.Find("Axe").GetComponent<Data_Equip>().dmg = new Damage(4, 2);
        Data.HelmetLs.Find("Helm").GetComponent<Data_Equip>().def = 0.05f;
        Data.ArmorLs.Find("Mail").GetComponent<Data_Equip>().addHp = 30;
        Data.AdornmentLs.Find("Amulet").GetComponent<Data_Equip>().addHp = 20;
        // The hero wears the first item (ID 0) of every list: ViewerHero shows the worn item of a
        // slot it opens, and the adornment ID 0 may sit in both slots.
        Data_Hero wearer = Data.DefualHero;
        wearer.Helmet = Data.HelmetLs.GetComponentInChildren<Data_EquipHelmet>();
        wearer.Armor = Data.ArmorLs.GetComponentInChildren<Data_EquipArmor>();
        wearer.Adornment1 = wearer.Adornment2 = Data.AdornmentLs.GetComponentInChildren<Data_EquipAdornment>();

        var font = new Font();
        GameObject cell = Prefab("ItemField");
        cell.AddComponent<RectTransform>().sizeDelta = new Vector2(120, 120);
        cell.AddComponent<UI_HeroEquidField>().Icon = Node<Image>("Icon", cell.transform);

        var hero = Node<ViewerHero>("Hero", h, 0, 0, false);
        Transform v = hero.transform;
        HouseTitle(v, 402);
        hero.UiLayer = UiCam;
        hero.HeroDisplay = Node<UI_DiplayUnit>("Display", v, -500, 0);
        hero.value_HP = HouseText("HP", v, -500, -150);
        hero.value_DMG = HouseText("DMG", v, -500, -190);
        hero.value_DEF = HouseText("DEF", v, -500, -230);
        hero.value_SPD = HouseText("SPD", v, -500, -270);
        var icons = new Image[5];
        string[] slots = { "Weapon", "Helmet", "Armor", "Adornment1", "Adornment2" };
        for (int i = 0; i < slots.Length; i++)
        {
            Transform slot = HouseRect(slots[i], v, -250, 250 - 120 * i, 100, 100);
            icons[i] = Node<Image>("Icon", slot);
        }
        hero.Icon_Weapon = icons[0];
        hero.Icon_Helmet = icons[1];
        hero.Icon_Armor = icons[2];
        hero.Icon_Adornment1 = icons[3];
        hero.Icon_Adornment2 = icons[4];
        hero.currentEquipField = (RectTransform)v.Find("Weapon");
        hero.EquipFieldSelect = HouseRect("Select", v, -250, 250, 110, 110);
        hero.ItemListArea = HouseRect("ItemList", v, 150, 150, 600, 300);
        hero.ItemFieldAsset = cell;
        hero.TwFont = hero.EnFont = font;
        hero.EquipInfo_Name = HouseText("Name", v, 600, 250);
        hero.Masker = HouseMasker(v, out hero.EquipInfo_Text);
        hero.EquipInfo_Values = HouseRows(v);

        var unit = Node<ViewerUnit>("Unit", h, 0, 0, false);
        unit.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        Transform u = unit.transform;
        HouseTitle(u, 403);
        unit.Allys = Data.ClassLs;
        unit.UnitField = Prefab("UnitField").AddComponent<UI_DiplayUnit>();
        unit.UnitField.gameObject.AddComponent<RectTransform>();
        unit.CurrentDisplay = Node<UI_DiplayUnit>("Display", u, 300, 0);
        unit.value_HP = HouseText("HP", u, 300, -150);
        unit.value_DMG = HouseText("DMG", u, 300, -190);
        unit.value_DEF = HouseText("DEF", u, 300, -230);
        unit.value_SPD = HouseText("SPD", u, 300, -270);
        unit.ClassName = HouseText("ClassName", u, 600, 250);
        unit.Masker = HouseMasker(u, out unit.ClassInfo);
        unit.TeamPositionTip = new List<GameObject>();
        foreach (string place in new[] { "Front", "Center", "Back" })
            unit.TeamPositionTip.Add(HouseText(place + "Tip", u, 300, 300).gameObject);

        var team = Node<ViewerTeam>("Team", h, 0, 0, false);
        HouseTitle(team.transform, 401);
        team.UiLayer = UiCam;
        team.View_Hero = hero;
        team.View_Unit = unit;
        string[] places = { "Hero", "Front", "Center", "Back" };
        for (int i = 0; i < places.Length; i++)
            Node<UI_DiplayUnit>(places[i], team.transform, -300 + 200 * i, 0).gameObject.AddComponent<RectTransform>();

        var shop = Node<ViewerShop>("Shop", h, 0, 0, false);
        Transform s = shop.transform;
        HouseTitle(s, 404);
        shop.UiLayer = UiCam;
        shop.ItemListArea = HouseRect("ItemList", s, -200, 150, 600, 300);
        shop.ItemFieldAsset = cell;
        shop.TwFont = shop.EnFont = font;
        shop.PlayerMoney = HouseText("Money", s, -600, 350);
        shop.EquipInfo_Name = HouseText("Name", s, 600, 250);
        shop.Masker = HouseMasker(s, out shop.EquipInfo_Text);
        shop.EquipInfo_Values = HouseRows(s);
        shop.EquipInfo_Price = HouseText("Price", s, 600, -250);
        shop.Equip_Icon = Node<Image>("Icon", s, 450, 250);
        shop.But_Enable = HouseText("Buy", s, 600, -300).gameObject;
        shop.But_Enable.GetComponent<Text>().text = "BUY";
        shop.But_Disable = HouseText("BuyDisabled", s, 600, -300).gameObject;
        shop.But_Disable.GetComponent<Text>().text = "---";

        var talent = Node<ViewerTalent>("Talent", h, 0, 0, false);
        HouseTitle(talent.transform, 405);

        var leave = Node<LeaveGameViewer>("LeaveGame", h, 0, 0, false);
        HouseTitle(leave.transform, 406);
        leave.Street = Street;

        var music = Node<MusicBtn>("Music", h, 700, 400);
        music.icon = music.gameObject.AddComponent<Image>();
        music.On = new Sprite();
        music.Off = new Sprite();

        // The shop's products are the equipment for sale; the groups are the boss drops by boss level.
        var unlock = Node<ItemUnlock>("ItemUnlock", null);
        unlock.Products = new List<Data_Equip>();
        foreach (Transform list in new[] { Data.WeaponLs, Data.HelmetLs, Data.ArmorLs, Data.AdornmentLs })
            foreach (Data_Equip e in list.GetComponentsInChildren<Data_Equip>())
                if (!e.Unlock) unlock.Products.Add(e);
        unlock.Groups = new List<ItemUnlock.UnlockGroup> {
            new ItemUnlock.UnlockGroup { Equips = new List<Data_Equip> { unlock.Products[1], unlock.Products[2] } },
            new ItemUnlock.UnlockGroup { Equips = new List<Data_Equip> { unlock.Products[0], unlock.Products[3] } } };
    }

    /// <summary>A Text at a position in its parent (a rect parent or not).</summary>
    static Text HouseText(string name, Transform parent, float x, float y)
    {
        var text = Node<Text>(name, parent);
        text.transform.localPosition = new Vector3(x, y, 0);
        return text;
    }

    /// <summary>A view's title from the language tables.</summary>
    static void HouseTitle(Transform parent, int key)
    {
        HouseText("Title", parent, 0, 400).gameObject.AddComponent<LanguageSetText>().TextKey = key;
    }

    static RectTransform HouseRect(string name, Transform parent, float x, float y, float w, float h)
    {
        var rect = Node(name, parent).AddComponent<RectTransform>();
        rect.localPosition = new Vector3(x, y, 0);
        rect.sizeDelta = new Vector2(w, h);
        return rect;
    }

    /// <summary>The info text in its scrolling mask, with the tip that shows when it overflows.</summary>
    static TextMasker HouseMasker(Transform parent, out Text info)
    {
        RectTransform area = HouseRect("Info", parent, 600, 100, 300, 200);
        area.gameObject.AddComponent<Mask>();
        var masker = area.gameObject.AddComponent<TextMasker>();
        masker.cam = UiCam;
        masker.MyText = info = Node<Text>("Text", area);
        masker.MaskTip = Node("MoreTip", area, 0, -110);
        return masker;
    }

    /// <summary>The stat rows of the info panel: a Name and a Value each.</summary>
    static List<GameObject> HouseRows(Transform parent)
    {
        var rows = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            GameObject row = Node("Row" + i, parent, 0, -40 - 40 * i);
            HouseText("Name", row.transform, 520, 0);
            HouseText("Value", row.transform, 680, 0);
            rows.Add(row);
        }
        return rows;
    }
}
