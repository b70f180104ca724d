/*
 * Class picker for one team slot. On enable it clones UnitField for every unlocked class found
 * under Allys and lays the clones out in rows of three. SetTarget names the slot being edited and
 * shows its matching tips. Picking a different class stores it in TeamDic under that slot, saves,
 * and shows its stats. On disable the clones are detached and destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ViewerUnit : UI_View
{
    public Transform Allys;
    public UI_DiplayUnit UnitField;
    
    public UI_DiplayUnit CurrentDisplay;

    public Text value_HP;
    public Text value_DMG;
    public Text value_DEF;
    public Text value_SPD;
    public Text ClassName;
    public Text ClassInfo;
    public TextMasker Masker;
    public List<GameObject> TeamPositionTip;

    /// <summary>
    /// Class currently shown; UnitSelect compares against it to skip storing the same choice again.
    /// </summary>
    Data_Class selectClass;
    string EditorTarget = string.Empty;
    List<UI_DiplayUnit> clips = new List<UI_DiplayUnit>();

    public void SetTarget ( string target )
    {
        EditorTarget = target;
        foreach (GameObject item in TeamPositionTip)
        {
            // Matching is by substring, so a tip shows whenever its name contains the target
            // anywhere.
            if (item.name.Contains(target)) item.SetActive(true);
            else item.SetActive(false);
        }
    }

    void OnEnable()
    {

        foreach (Data_Class item in Allys.GetComponentsInChildren<Data_Class>(true))
        {
            if (!item.Unlock) continue;
            GameObject obj = Instantiate(UnitField.gameObject);
            obj.transform.SetParent(this.transform);
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            obj.name = item.name;
            UI_DiplayUnit field = obj.GetComponent<UI_DiplayUnit>();
            field.Attach(item);
            clips.Add(field);
        }
        Locate();
        Sound.Play("UiIn");
    }

    void OnDisable()
    {
        foreach (UI_DiplayUnit field in clips)
        {
            field.Detach();
            Destroy(field.gameObject);
        }
        clips.Clear();
        CurrentDisplay.Detach();
    }

    public void UnitSelect(UI_DiplayUnit unit )
    {
        if (unit.Data != selectClass)
        {
            MainData.TeamDic[EditorTarget] = unit.Data;
            MainData.Save();
            DisplayInfo(unit.Data);
        }
        // The sound plays even when the chosen class was already selected.
        Sound.Play("SymbolPerfect");
    }

    public void DisplayInfo ( Data_Class unit )
    {
        selectClass = unit;
        Masker.Reflash();
        GameObject obj =  CurrentDisplay.Attach(unit);
        obj.GetComponent<UnitSkin>().SetAnimationBool("Attack", 1);
        
        Damage atkDamage = selectClass.GetAtk();

        value_HP.text = selectClass.GetHP() + string.Empty;
        value_DMG.text = Mathf.Round(atkDamage.Min) + "-" + Mathf.Round(atkDamage.Max);
        value_DEF.text = Mathf.Round(selectClass.GetDef() * 100) + "%";
        value_SPD.text = selectClass.GetHps() + string.Empty;

        ClassName.text = Language.GetText(unit.NameKey);
        ClassInfo.text = Language.GetText(unit.InfoKey);
    }

    public void SetClass ()
    {
        // Writes the choice without calling MainData.Save, then goes back.
        MainData.TeamDic[EditorTarget] = selectClass;
        BackPev();
    }
   
    void Update()
    {
        Locate();
    }

    /// <summary>
    /// Three per row: every first of three starts a row 0.2 lower and resets x, and x steps 0.15,
    /// so the first four land at (0.15, 0.8), (0.3, 0.8), (0.45, 0.8) and (0.15, 0.6).
    /// </summary>
    void Locate ()
    {
        float x = 0, y = 1f;
        int count = 0;
        foreach (UI_DiplayUnit field in clips)
        {
            count += 1;
            if (count % 3 == 1)
            {
                y -= 0.2f;
                x = 0f;
            }
            x += 0.15f;
            field.Pos = new Vector2(x, y); 
        }
    }
}
