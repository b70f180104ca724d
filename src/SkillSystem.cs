/*
 * Manages skill buttons in the UI. Each added skill clones the Asset template beside it, registers
 * it in the static Skills list, and lays all buttons out again in a row. Buttons can be removed by
 * team, cleared or hidden. SetViewable uses Main, so Start must have run before it is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SkillSystem : MonoBehaviour
{
    static SkillSystem Main;
    public GameObject Asset;
    public static List<UI_Skill> Skills = new List<UI_Skill>();
    public Data_Skill sk;
    void Start()
    {
        Main = this;
    }
    public void CheckSkill()
    {
    }


    public void Add(Data_Skill skill, AllyTeam team)
    {
        CreateNewSkill(skill, team);
        Locate();

    }
    public void Add(string skill)
    {
        // Searches loaded Data_Skill objects for the first one with that name and adds it with no
        // team; if none matches, nothing happens.
        Data_Skill[] skills = FindObjectsOfType<Data_Skill>();
        foreach (Data_Skill s in skills)
        {
            if (s.name == skill)
            {
                Add(s,null);
                return;
            }
        }
    }
    public void Remove(AllyTeam team)
    {
        UI_Skill remove = null;
        foreach (UI_Skill skill in Skills)
        {
            // If several buttons share the team, the last one found is removed.
            if (skill.Team == team)
            {
                remove = skill;
            }
        }
        if (remove != null)
        {
            Destroy(remove.gameObject);
            Skills.Remove(remove);
            Locate();
        }
    }
    UI_Skill CreateNewSkill(Data_Skill data, AllyTeam team)
    {
        GameObject newObj = GameObject.Instantiate<GameObject>(Asset);
        newObj.SetActive(true);
        newObj.transform.SetParent(Asset.transform.parent);
        UI_Skill skill = newObj.GetComponent<UI_Skill>();
        skill.SetSkill(data, team);
        Skills.Add(skill);
        return skill;
    }

    static void Locate()
    {
        Vector2 standard = Vector2.one * 0.16f;
        standard *= ViewInfo.UiViewScale.y;
        int count = 1;
        foreach (UI_Skill t in Skills)
        {
            RectTransform t_RectTransform = t.GetComponent<RectTransform>();
            // Button centres step 0.0183 apart in anchor space: the first sits at x 0.1283, the
            // second at 0.1466, all at half height.
            t_RectTransform.anchorMin = t_RectTransform.anchorMax = new Vector2(0.16f + (0.0183f) * count - 0.05f, 0.5f);
            t_RectTransform.anchoredPosition = Vector2.zero;
            // Buttons are square, with each side 0.16 times ViewInfo.UiViewScale.y.
            t_RectTransform.sizeDelta = standard;
            count++;
        }
    }
    void ShowSkillBtn()
    {
        Sound.Play("SkillShow");
    }
    void HideSkillBtn()
    {
        Sound.Play("SkillMiss");
    }
    public static void Clear()
    {
        foreach(UI_Skill skill in Skills)
        {
            Destroy(skill.gameObject);
        }
        Skills.Clear();
    }
    
		public static void SetViewable(bool viewable)
		{
			foreach(Image t in Main.GetComponentsInChildren<Image>())
			{
				t.enabled = viewable;
			}
			
			if(viewable)
			{
				foreach(Animator t in Main.GetComponentsInChildren<Animator>())
				{
					// Each animated object is turned off and on again when the buttons are shown.
					t.gameObject.SetActive(false);
					t.gameObject.SetActive(true);
				}
			}
		}
}
