/*
 * On boss death, stops forward progress, kills every remaining enemy and stops the music with
 * argument 1.
 */
using UnityEngine;

public class OnBossDie
{
    public static void Main(EnemyBoss Boss)
    {
        Game.isForward = false;

        Enemys.KillAll();

        Music.Stop(1);
    }

    void Update()
    {

    }
}
