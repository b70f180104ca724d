/*
 * Shop screen. On enable it builds a grid of the ItemUnlock products that are still locked and
 * blanks the info panel. Clicking a grid item stores it as the selection and fills the panel with
 * its stats, price and icon. BuyItem pays the price, unlocks the item, saves, and rebuilds the
 * grid without it. Update eases the shown money toward the real amount, lays out and scrolls the
 * grid, and toggles the buy buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ViewerShop : UI_View 
{
    public RectTransform ItemListArea;
    public GameObject ItemFieldAsset;
    public float Offset;
    public List<GameObject> EquipInfo_Values;
    public Text PlayerMoney;
    public Text EquipInfo_Name;
    public Text EquipInfo_Text;
    public Text EquipInfo_Price;
    public Font TwFont;
    public Font EnFont;
    public GameObject But_Enable;
    public GameObject But_Disable;
    public Image Equip_Icon;
    public TextMasker Masker;

    float lastMouseY;
    /// <summary>
    /// Item picked by SelectItem; while null, the enabled buy button stays hidden and BuyItem does
    /// nothing.
    /// </summary>
    Data_Equip currentSelectEquip;
    /// <summary>
    /// Shown money, eased toward MainData.Money so changes count up or down instead of jumping.
    /// </summary>
    float CurrentMoneyDisplay;
    List<RectTransform> ItemList = new List<RectTransform>();

    void Start()
    {

    }

    void Update()
    {
        // Editor-only money shortcut: in the Windows editor, with left Ctrl and left Shift held,
        // Home adds 10000 and End takes away 1000.
        if (Application.platform == RuntimePlatform.WindowsEditor 
            && Input.GetKey(KeyCode.LeftControl) 
            && Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKeyDown(KeyCode.Home))
            {
                MainData.Money += 10000;
            }
            else if (Input.GetKeyDown(KeyCode.End))
            {
                MainData.Money -= 1000;
            }
        }
        Locate();

        //Money Display
        CurrentMoneyDisplay = Mathf.Lerp(CurrentMoneyDisplay, MainData.Money, Time.deltaTime * 10f);
        // Each frame the shown value closes a Time.deltaTime*10 share of the gap, about a sixth at
        // 60 frames per second, and is rounded for the text.
        PlayerMoney.text = Mathf.Round(CurrentMoneyDisplay) + string.Empty;
        
        if (Input.GetMouseButtonDown(0)) lastMouseY = Input.mousePosition.y;
        if (Input.GetMouseButton(0) && RectTransformUtility.RectangleContainsScreenPoint(ItemListArea, Input.mousePosition,UiLayer) )
        {
            float offset = (lastMouseY - Input.mousePosition.y)/Screen.height*4;
            Offset += offset;
            // Same limit as the hero grid: up to 8 items never scroll, and 9 to 12 allow a scroll
            // of 0.2.
            float limit = (-Mathf.Ceil(ItemList.Count / 4f) + 2.5f) * 0.4f;
            if (limit > -0.2f) limit = 0;
            Offset = Mathf.Clamp(Offset, limit, 0);
        }

        lastMouseY = Input.mousePosition.y;


        //Buy button
        if (currentSelectEquip != null && currentSelectEquip.Price <= MainData.Money)
        {
            But_Enable.SetActive(true);
            But_Disable.SetActive(false);
        }
        else
        {
            But_Enable.SetActive(false);
            But_Disable.SetActive(true);
        }
    }

    void OnEnable()
    {
        // Each opening starts scrolled to the top with a freshly drawn product list.
        Offset = 0f;
        DrawItem();
        ClearEquipInfo();
        Sound.Play("UiIn");
    }

    void DrawItem ( )
    {
        ClearItemList();
        // GetProducts supplies the candidates, and CreateItem drops those already unlocked.
        foreach (Data_Equip equip in ItemUnlock.GetProducts()) CreateItem(equip);
    }
    void Locate ()
    {
        // Same four-per-row anchor layout as the hero grid, shifted by Offset.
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
            pos.y -= Offset;
            field.anchorMin = field.anchorMax = pos;
            field.anchoredPosition = Vector2.zero;
        }
    }
    void CreateItem(Data_Equip equip)
    {
        // Unlocked equipment is not sold, so only locked items are listed.
        if (equip.Unlock)
            return;
        GameObject clip = Instantiate(ItemFieldAsset);
        UI_HeroEquidField field = clip.GetComponent<UI_HeroEquidField>();
        RectTransform rect = clip.GetComponent<RectTransform>();
        // Local scale is reset after parenting because SetParent keeps world scale by default.
        rect.SetParent(ItemListArea.transform);
        rect.localScale = Vector3.one;
        clip.SetActive(true);

        if (equip.Icon != null) field.Icon.sprite = equip.Icon;
        else field.Icon.enabled = false;
        field.Equip = equip;
        ItemList.Add(rect);
    }
    void ClearEquipInfo()
    {
        EquipInfo_Name.text = string.Empty;
        EquipInfo_Text.text = string.Empty;
        // Blank state: price text 0 and a fully transparent icon; SelectItem makes the icon white
        // again.
        EquipInfo_Price.text = "0";
        Equip_Icon.color = Color.clear;
        foreach (GameObject obj in EquipInfo_Values)
            foreach (Text text in obj.GetComponentsInChildren<Text>()) text.text = string.Empty;
    }

    public void BuyItem()
    {
        if (currentSelectEquip != null)
        {
            MainData.Money -= currentSelectEquip.Price;
            // Setting Unlock is what removes the item from the redrawn grid, since CreateItem
            // skips unlocked items.
            currentSelectEquip.Unlock = true;
            currentSelectEquip = null;
            ClearEquipInfo();
            DrawItem();
            MainData.Save();
            // The message is written after ClearEquipInfo, which would otherwise blank the name
            // field.
            EquipInfo_Name.text = "謝謝光臨!";
            Sound.Play("SymbolPerfect");
        }
        
    }
    public void SelectItem ( UI_HeroEquidField field )
    {
        Masker.Reflash();
        Sound.Play("UiIn");
        Data_Equip EquipData = field.Equip;
        // Stored so Update can gate the buy button and BuyItem knows what to unlock.
        currentSelectEquip = EquipData;
        ClearEquipInfo();
        EquipInfo_Name.text = Language.GetText(EquipData.ItemName);
        Dictionary<string, string> list = new Dictionary<string, string>();

        // Rows follow the same rules as the hero screen: stats above zero only, fractions as
        // percentages, and extra rows only for the exact weapon type.
        if (EquipData.addHp > 0) list["+HP"] = (EquipData.addHp) + string.Empty;

        if (EquipData.dmg.Min > 0 && EquipData.dmg.Max > 0) list["+DMG"] = Mathf.Round(EquipData.dmg.Min) + "-" + Mathf.Round(EquipData.dmg.Max);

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

        if (EquipData.GetType() == typeof(Data_EquipWeapon))
        {
            Data_EquipWeapon weaponData = EquipData as Data_EquipWeapon;
            if (weaponData.AttackSpeed > 0) list["HPS"] = weaponData.AttackSpeed + string.Empty;

            if (weaponData.skill != null) list["SKILL"] = Language.GetText(weaponData.skill.NameKey);
        }

        EquipInfo_Text.text = Language.GetText(EquipData.ItemInfo);

        int count = 0;
        // Rows past the count of EquipInfo_Values are dropped; SKILL values use TwFont one unit
        // lower, others EnFont at zero.
        foreach (KeyValuePair<string, string> text in list)
        {
            if (count < EquipInfo_Values.Count)
                foreach (Text item in EquipInfo_Values[count].GetComponentsInChildren<Text>())
                    if (item.name == "Name") item.text = text.Key;
                    else
                    {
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

        // The price shows as the raw number, and white makes the icon opaque and untinted.
        EquipInfo_Price.text = EquipData.Price + string.Empty;
        Equip_Icon.sprite = EquipData.Icon;
        Equip_Icon.color = Color.white;

    }

    void ClearItemList()
    {
        // Destroy is deferred, so the list is emptied now so Locate skips the old entries.
        foreach (RectTransform item in ItemList)
        {
            Destroy(item.gameObject);
        }
        ItemList.Clear();
    }
}
