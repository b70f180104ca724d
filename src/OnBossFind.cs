/*
 * Finding a boss stops forward progress; OnBossStart has an empty body.
 */
using UnityEngine;

public class OnBossFind
{
    public static void Main(EnemyBoss Boss)
    {
        Game.isForward = false;
    }

    public static void OnBossStart(EnemyBoss Boss)
    {
    }
}
