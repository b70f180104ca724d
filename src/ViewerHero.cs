/*
 * Equipment screen for the hero. On enable it shows the hero's stats and equipped icons, then
 * reopens the slot held in currentEquipField. Choosing a slot rebuilds the item grid from the
 * unlocked items of that kind and shows the equipped item's details. Clicking a grid item equips
 * it into the slot recorded in fieldInfo, refreshes stats and icons, and saves. Update lays out
 * the grid each frame, scrolls it by mouse drag inside ItemListArea, and slides the slot highlight
 * toward the chosen slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ViewerHero : UI_View
{
    public UI_DiplayUnit HeroDisplay;
    public Text value_HP;
    public Text value_DMG;
    public Text value_DEF;
    public Text value_SPD;
    public Text EquipInfo_Name;
    public Text EquipInfo_Text;
    public List<GameObject> EquipInfo_Values;
    public Image Icon_Weapon;
    public Image Icon_Helmet;
    public Image Icon_Armor;
    public Image Icon_Adornment1;
    public Image Icon_Adornment2;
    public RectTransform ItemListArea;
    public RectTransform EquipFieldSelect;
    public RectTransform currentEquipField;
    public GameObject ItemFieldAsset;
    public float Offset;
    public Font TwFont;
    public Font EnFont;
    public TextMasker Masker;

    /// <summary>
    /// Name of the selected slot's RectTransform. SelectEquip reads it to pick which hero slot to
    /// write, so SelectEquipField must have run first, as OnEnable ensures.
    /// </summary>
    string fieldInfo;
    float lastMouseY;
    /// <summary>
    /// Grid entries made by CreateItem; Locate positions them in this order and ClearItemList
    /// destroys them.
    /// </summary>
    List<RectTransform> ItemList = new List<RectTransform>();

    void OnEnable()
    {
        DisplayInfo();
        DisplayEquip();
        // Reopening the last slot rebuilds the grid and sets fieldInfo before any item can be
        // clicked.
        SelectEquipField(currentEquipField);
        Sound.Play("UiIn");
    }

    void OnDisable()
    {
        // Releases the hero model attached by DisplayInfo.
        HeroDisplay.Detach();
    }

    public void SelectEquipField ( RectTransform target )
    {
        // The previous slot's grid is destroyed first so its items don't mix with the new kind.
        ClearItemList();
        currentEquipField = target;
        fieldInfo = target.name;
        Data_Hero hero = MainData.Hero;
        // Each newly opened slot starts scrolled to the top.
        Offset = 0;
        // The switch keys on the target's GameObject name; a name matching no case leaves the grid
        // empty and the info panel unchanged, while Locate and the sound still run.
        switch (fieldInfo)
        {
            case "Weapon":
                DrawWeapon();
                DisplayEquipInfo(hero.Weapon);
                break;
            case "Helmet":
                DrawHelmet();
                DisplayEquipInfo(hero.Helmet);
                break;
            case "Armor":
                DrawArmor();
                DisplayEquipInfo(hero.Armor);
                break;
            // Both adornment slots list the same adornment collection.
            case "Adornment1":
                DrawAdornment(1);
                DisplayEquipInfo(hero.Adornment1);
                break;
            case "Adornment2":
                DrawAdornment(2);
                DisplayEquipInfo(hero.Adornment2);
                break;
        }
        Locate();
        Sound.Play("UiIn");
    }

    //Call by prefab
    public void SelectEquip ( UI_HeroEquidField field )
    {
        Data_Equip data = field.Equip;
        Data_Hero hero = MainData.Hero;
        switch (fieldInfo)
        {
            // In the weapon, helmet and armor slots, picking the item already worn returns at
            // once, so nothing is refreshed or saved.
            case "Weapon":
                if (hero.Weapon == data) return;//跳出以免不必要的聲音
                // An item of another type casts to null here and leaves the slot empty.
                hero.Weapon = data as Data_EquipWeapon;
                break;
            case "Helmet": 
                if (hero.Helmet == data) return;
                hero.Helmet = data as Data_EquipHelmet;
                break;
            case "Armor":
                if (hero.Armor == data) return ;
                hero.Armor = data as Data_EquipArmor;
                break;
            case "Adornment1":
                // An item with ID 0 is always written into the slot. Any other adornment is
                // written only if neither slot holds it yet, which keeps it from filling both
                // slots. Unlike the other slots, this path still saves and plays the sound when
                // nothing changed.
                if (field.Equip.ID == 0) hero.Adornment1 = data as Data_EquipAdornment;
                if (hero.Adornment1 != data && hero.Adornment2 != data) hero.Adornment1 = data as Data_EquipAdornment;
                break;
            case "Adornment2":
                if (field.Equip.ID == 0) hero.Adornment2 = data as Data_EquipAdornment;
                if (hero.Adornment1 != data && hero.Adornment2 != data) hero.Adornment2 = data as Data_EquipAdornment;
                break;
        }
        // The panel shows the clicked item even when the adornment branch left the slot as it was.
        DisplayEquipInfo(data);
        DisplayInfo();
        DisplayEquip();
        MainData.Save();
        Sound.Play("SymbolPerfect");
    }

    void ClearEquipInfo ()
    {
        foreach (GameObject obj in EquipInfo_Values)
            foreach ( Text text in obj.GetComponentsInChildren<Text>() ) text.text = string.Empty;
    }
    
    /// <summary>
    /// Builds one label/value row per stat above zero, then writes the rows into EquipInfo_Values;
    /// name and description come from Language.
    /// </summary>
    void DisplayEquipInfo ( Data_Equip EquipData )
    {
        // Old rows are blanked first because an item with fewer stats fills fewer rows.
        ClearEquipInfo();
        Masker.Reflash();
        // An empty slot shows no name, text or rows.
        if (EquipData == null) { EquipInfo_Name.text = EquipInfo_Text.text = string.Empty; return; }
        EquipInfo_Name.text = Language.GetText(EquipData.ItemName);
        Dictionary<string, string> list = new Dictionary<string, string>();

        if (EquipData.addHp > 0) list["+HP"] = EquipData.addHp + string.Empty;

        // +DMG needs both ends of the range above zero and rounds each, so 3.4 and 7.6 show as
        // 3-8.
        if (EquipData.dmg.Min > 0 && EquipData.dmg.Max > 0) list["+DMG"] = Mathf.Round(EquipData.dmg.Min) + "-" + Mathf.Round(EquipData.dmg.Max);

        // Fractional stats are shown times 100 with a percent sign, so a def of 0.25 gives the row
        // *DEF 25%.
        if (EquipData.def > 0) list["*DEF"] = (EquipData.def * 100) + "%";

        if (EquipData.spdMultiple > 0) list["*SPD"] = (EquipData.spdMultiple * 100) + "%";

        if (EquipData.atkMultiple > 0) list["*DMG"] = (EquipData.atkMultiple * 100) + "%";

        if (EquipData.atkUnitBuff > 0) list["*P-DMG"] = (EquipData.atkUnitBuff * 100) + "%";

        if (EquipData.defUnitBuff > 0) list["*P-DEF"] = (EquipData.defUnitBuff * 100) + "%";

        if (EquipData.spdUnitBuff > 0) list["*P-SPD"] = (EquipData.spdUnitBuff * 100) + "%";

        if (EquipData.GoldFind > 0) list["*GF"] = (EquipData.GoldFind * 100) + "%";

        if (EquipData.HPR > 0) list["+HPR"] = (EquipData.HPR * 100) + "%";

        if (EquipData.MPR > 0) list["+MPR"] = (EquipData.MPR * 100) + "%";

        if (EquipData.CDR > 0) list["*CDR"] = (EquipData.CDR * 100) + "%";

        // The check is on the exact runtime type, so only a Data_EquipWeapon object adds the HPS
        // and SKILL rows.
        if (EquipData.GetType() == typeof(Data_EquipWeapon))
        {
            Data_EquipWeapon weaponData = EquipData as Data_EquipWeapon;
            if (weaponData.AttackSpeed > 0) list["HPS"] = weaponData.AttackSpeed + string.Empty;

            if (weaponData.skill != null) list["SKILL"] = Language.GetText(weaponData.skill.NameKey);
        }

        EquipInfo_Text.text = Language.GetText(EquipData.ItemInfo);
      
        // Rows are filled in the dictionary's enumeration order; entries past the number of
        // EquipInfo_Values rows are dropped.
        int count = 0;
        foreach ( KeyValuePair<string, string> text in list )
        {
            // In each row, a child Text named Name gets the label and every other Text child gets
            // the value.
            if (count < EquipInfo_Values.Count)
            foreach (Text item in EquipInfo_Values[count].GetComponentsInChildren<Text>())
                if (item.name == "Name") item.text = text.Key;
                else
                {
                    // The skill name is localized text, so it gets TwFont and moves one unit down;
                    // other values use EnFont at zero, which also undoes a shift left behind by an
                    // earlier skill row.
                    if (text.Key == "SKILL")
                    {
                        item.font = TwFont;
                        item.rectTransform.anchoredPosition = Vector3.down * 1;
                    }
                    else
                    {
                        item.font = EnFont;
                        item.rectTransform.anchoredPosition = Vector3.zero;
                    }
                    item.text = text.Value;
                }
            count += 1;
        }
    }
    /// <summary>
    /// Each Draw method passes every item of one kind to CreateItem, which skips the locked ones.
    /// </summary>
    void DrawWeapon()
    {
        foreach (Data_EquipWeapon EquipWeapon in MainData.Items.Weapons)
        {
            CreateItem(EquipWeapon);
        }
    }
    void DrawHelmet()
    {
        foreach (Data_EquipHelmet EquipHelmet in MainData.Items.Helmets)
        {
            CreateItem(EquipHelmet);
        }
    }
    void DrawArmor()
    {
        foreach (Data_EquipArmor EquipArmor in MainData.Items.Armors)
        {
            CreateItem(EquipArmor);
        }
    }
    void DrawAdornment(int index)
    {
        foreach(Data_EquipAdornment EquipAdornment in MainData.Items.Adornments)
        {
            CreateItem(EquipAdornment);
        }
    }
    void CreateItem ( Data_Equip equip )
    {
        // Only unlocked items appear here, the reverse of the shop's filter.
        if (!equip.Unlock)
            return;
        GameObject clip = Instantiate(ItemFieldAsset);
        UI_HeroEquidField field = clip.GetComponent<UI_HeroEquidField>();
        RectTransform rect = clip.GetComponent<RectTransform>();
        // SetParent keeps world scale by default, so the local scale is reset to one right after.
        rect.SetParent(ItemListArea.transform);
        rect.localScale = Vector3.one;
        clip.SetActive(true);

        // A missing icon disables the Image instead of showing whatever sprite the clone already
        // had.
        if (equip.Icon != null) field.Icon.sprite = equip.Icon;
        else field.Icon.enabled = false;
        field.Equip = equip;
        ItemList.Add(rect);
    }

    void ClearItemList()
    {
        foreach ( RectTransform item in ItemList )
        {
            // Destroy takes effect at the end of the frame, but the list is cleared now so Locate
            // stops moving these entries.
            Destroy(item.gameObject);
        }
        ItemList.Clear();
    }
    /// <summary>
    /// Anchor layout: x steps 0.2 per entry and wraps from 1 back to 0.2 while y drops 0.4. The
    /// first row sits at x 0.2, 0.4, 0.6 and 0.8 on y 0.825, and the fifth entry starts a row at y
    /// 0.425.
    /// </summary>
    void Locate( )
    {
        float x = 0, y = 0.825f;
        foreach (RectTransform field in ItemList)
        {
            x += 0.2f;
            if (x == 1) 
            { 
                x = 0.2f;
                y -= 0.4f;
            }
            Vector2 pos = new Vector2(x, y);         
            // After clamping in Update, Offset is zero or negative, so subtracting it lifts every
            // row.
            pos.y -= Offset;
            field.anchorMin = field.anchorMax = pos;
            field.anchoredPosition = Vector2.zero;
        }
    }

    void Update()
    {
        Locate();
        // Moving a quarter of the remaining gap each frame makes the highlight slide in, at a
        // speed tied to frame rate.
        EquipFieldSelect.position = Vector3.Lerp(EquipFieldSelect.position, currentEquipField.position, 0.25f);

        // Resetting on press makes the first frame of a drag scroll nothing.
        if(Input.GetMouseButtonDown(0))lastMouseY = Input.mousePosition.y;
        if (Input.GetMouseButton(0) && RectTransformUtility.RectangleContainsScreenPoint(ItemListArea, Input.mousePosition, UiLayer))
        {
            // Dragging the full screen height scrolls 4 units; dragging upward gives a negative
            // delta.
            float offset = (lastMouseY - Input.mousePosition.y) / Screen.height * 4;
            Offset += offset;
            // The limit leaves 2.5 rows in view: 20 items make 5 rows and a limit of -1, while 8
            // items give 0.2, which is above -0.2 and becomes 0, so short lists don't scroll.
            float limit = (-Mathf.Ceil(ItemList.Count / 4f) + 2.5f) * 0.4f;
            if (limit > -0.2f) limit = 0;
            Offset = Mathf.Clamp(Offset, limit, 0);
        }

        // Stored every frame, so each delta covers only the latest frame's movement.
        lastMouseY = Input.mousePosition.y;
    }

    void DisplayEquip ( )
    {
        Data_Hero hero = MainData.Hero;
        // Each slot icon shows only when the slot is filled and its item has a sprite.
        if (hero.Weapon != null)
        {
            Icon_Weapon.sprite = hero.Weapon.Icon;
            if (Icon_Weapon.sprite != null) Icon_Weapon.enabled = true;
            else Icon_Weapon.enabled = false;
        }
        else Icon_Weapon.enabled = false;

        if (hero.Armor != null)
        {
            Icon_Armor.sprite = hero.Armor.Icon;
            if (Icon_Armor.sprite != null) Icon_Armor.enabled = true;
            else Icon_Armor.enabled = false;
        }
        else Icon_Armor.enabled = false;

        if (hero.Helmet != null)
        {
            Icon_Helmet.sprite = hero.Helmet.Icon;
            if (Icon_Helmet.sprite != null) Icon_Helmet.enabled = true;
            else Icon_Helmet.enabled = false;
        }
        else Icon_Helmet.enabled = false;

        if (hero.Adornment1 != null)
        {
            Icon_Adornment1.sprite = hero.Adornment1.Icon;
            if (Icon_Adornment1.sprite != null) Icon_Adornment1.enabled = true;
            else Icon_Adornment1.enabled = false;
        }
        else Icon_Adornment1.enabled = false;

        if (hero.Adornment2 != null)
        {
            Icon_Adornment2.sprite = hero.Adornment2.Icon;
            if (Icon_Adornment2.sprite != null) Icon_Adornment2.enabled = true;
            else Icon_Adornment2.enabled = false;
        }
        else Icon_Adornment2.enabled = false;
    }
    void DisplayInfo()
    {
        Data_Hero hero =MainData.Hero;
        Damage atkDamage = hero.GetAtk();

        value_HP.text = hero.GetHP() + string.Empty;
        value_DMG.text = Mathf.Round(atkDamage.Min) + "-" + Mathf.Round(atkDamage.Max);
        // DEF is a fraction shown rounded as a percent, so 0.347 shows as 35%.
        value_DEF.text = Mathf.Round(hero.GetDef() * 100) + "%";
        value_SPD.text = hero.GetHps() + string.Empty;
        // Attach returns the shown model, whose UnitSkin gets the Attack animation flag; OnDisable
        // detaches it.
        HeroDisplay.Attach(hero).GetComponent<UnitSkin>().SetAnimationBool("Attack", 1);
    }
}
