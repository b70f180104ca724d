using UnityEngine;

/// <summary>
/// A skill button made by SkillSystem. The team is null for skills that belong to no team, such as
/// Jump.
/// </summary>
public class UI_Skill : MonoBehaviour
{
    Data_Skill skill;
    AllyTeam team;

    public AllyTeam Team
    {
        get { return team; }
    }

    public void SetSkill(Data_Skill data, AllyTeam owner)
    {
        skill = data;
        team = owner;
    }

    //Call by button
    public void Btn_Use()
    {
        skill.Use(team);
    }
}
