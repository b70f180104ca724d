/*
 * Handles an ally's death. When every unit in its team is dead, that team's skills are removed,
 * chosen by the team object's name. When no ally is alive at all, the game-over handler runs.
 */
using UnityEngine;

public class OnAllyDie
{
    public static void Main(AllyUnit unit, HitInfo hit)
    {
        AllyTeam team = unit.GetComponentInParent<AllyTeam>();

        if (team.isAllDead)
        {
            // Matching is by GameObject name, so a team named anything other than Hero, Front,
            // Center or Back removes no skills.
            if (team.name == "Hero") OnHeroDie();
            else if (team.name == "Front") OnFrontDie();
            else if (team.name == "Center") OnCenterDie();
            else if (team.name == "Back") OnBackDie();
        }

        // Counts living allies across all teams; both checks run on every death.
        int count = 0;
        foreach (AllyUnit u in Allys.Units)
        {
            if (!u.isDead) count++;
        }
        if (count == 0) OnGameOver.Main();
    }

    static void OnHeroDie()
    {
        Game.main.SkillSys.Remove(AllyTeam.Hero);
    }

    static void OnFrontDie()
    {
        Game.main.SkillSys.Remove(AllyTeam.Front);
    }

    static void OnCenterDie()
    {
        Game.main.SkillSys.Remove(AllyTeam.Center);
    }

    static void OnBackDie()
    {
        Game.main.SkillSys.Remove(AllyTeam.Back);
    }
}
