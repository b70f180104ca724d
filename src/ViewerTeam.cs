/*
 * Team screen. On enable it attaches each team member to the display child whose name matches its
 * TeamDic key, and the hero to the child named Hero; on disable it detaches them all. Select opens
 * the hero view for Hero, or points the unit view at the clicked slot name and shows that slot's
 * class.
 */
using System.Collections.Generic;
using UnityEngine;

public class ViewerTeam : UI_View
{
    public ViewerUnit View_Unit;
    public ViewerHero View_Hero;
    public GameObject BuffLable;

    List<GameObject> Buffs = new List<GameObject>();
    
    void Start()
    {
   
    }
    
    void OnEnable()
    {
        LoadAllys();
        LoadBuffs();
        Sound.Play("UiIn");
        SetCameraEnable(true);
    }

    void LoadAllys()
    {
        // The true argument includes inactive children, so hidden slots are filled too.
        foreach (UI_DiplayUnit field in GetComponentsInChildren<UI_DiplayUnit>(true))
        {
            foreach ( KeyValuePair<string, Data_Class> data in MainData.TeamDic )
            {
                if (data.Key == field.name)
                {
                    field.Attach(data.Value);
                }
            }
            if (field.name == "Hero") field.Attach(MainData.Hero);
        }
    }
    void LoadBuffs()
    {

    }

    void OnDisable()
    {
        foreach (UI_DiplayUnit field in GetComponentsInChildren<UI_DiplayUnit>(true))
        {
            field.Detach();
        }
        foreach (GameObject item in Buffs)
        {
            Destroy(item);
        }
        Buffs.Clear();
    }
    public void Select ( Transform trans )
    {
        if (trans.name == "Hero")
        {
             View_Hero.DisplayAndSetBack(this);
        }
        else
        {
            View_Unit.SetTarget(trans.name);
            // Indexing TeamDic throws if no entry has this slot name.
            View_Unit.DisplayInfo(MainData.TeamDic[trans.name]);
            View_Unit.DisplayAndSetBack(this);
        }
    }
    
    void Update()
    {

    }

}
