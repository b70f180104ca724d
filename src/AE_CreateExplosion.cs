/*
 * Spawns a set number of explosion prefabs, one after another, each aimed at a random nearby enemy
 * or at the hero when no enemy is close. DoEvent starts a coroutine that calls CreateExplosion
 * Count times and waits Delay seconds between calls. Each call picks a start point from
 * StartPosition plus StartOffset and shakes the camera. It can move the hero to that point, then
 * instantiates the prefab with its enemy targets and damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class AE_CreateExplosion : AttackEvent
{
    public enum AttackEventStart
    {
        Hero,
        Target,
        ViewCenter
    }

    public Explosion ExplosionObj;
    public int Count;
    public bool NoTargetRandomAttack;
    public AttackEventStart StartPosition;
    public Vector2 StartOffset;
    public bool MoveToTarget;

    public float DmgMultiple = 1;
    public float FindEnemyRange = 16;
    public float ShakeTime = 1;
    public float ShakePower = 0.05f;
    public float Delay = 0.1f;

    public override void DoEvent(float DamageScale)
    {
        StartCoroutine(AttackCoroutine(DamageScale));
    }

    System.Collections.IEnumerator AttackCoroutine(float DamageScale)
    {
        for (int i = 0; i < Count; i++)
        {
            CreateExplosion(DamageScale);

            // A zero Delay spawns every explosion in one frame. Otherwise frames are yielded until
            // Delay seconds of scaled time pass, so 0.1 at 60 fps waits about 6 frames, including
            // after the last explosion.
            if (Delay != 0)
            {
                float t = 0;
                while (t < Delay)
                {
                    yield return 0;
                    t += Time.deltaTime;
                }
            }
        }
    }

    bool CreateExplosion(float DamageScale)
    {
        List<TargetableObject> NearRangeEnemys = Game.GetNearEnemys(FindEnemyRange);
        // The target list handed to the explosion uses a fixed 32 range. FindEnemyRange only
        // chooses the aim point.
        List<TargetableObject> NearEnemysx2 = Game.GetNearEnemys(32);

        List<Transform> Targets_Trs = new List<Transform>();

        foreach (TargetableObject Unit in NearEnemysx2)
        {
            Targets_Trs.Add(Unit.transform);
        }

        // Target_pos is used only when StartPosition is Target.
        Vector3 Target_pos;
        if (NearRangeEnemys.Count > 0)
        {
            Target_pos = NearRangeEnemys[Random.Range(0, NearRangeEnemys.Count)].transform.position;
        }
        else
        {
            Target_pos = AllyUnit.Hero.transform.position;
        }

        Vector3 start_pos = Vector3.zero;
        if (StartPosition == AttackEventStart.Hero)
        {
            start_pos = AllyUnit.Hero.transform.position;
        }
        else if (StartPosition == AttackEventStart.Target)
        {
            start_pos = Target_pos;
        }
        else
        {
            // ViewCenter keeps the camera's x and z and pins y to ground height 2.
            start_pos = StageCamera.main.transform.position;
            start_pos.y = 2;
        }

        // The 2D offset shifts only x and y.
        start_pos += (Vector3)StartOffset;

        if (ShakeTime > 0) StageCamera.Shake(ShakeTime, ShakePower);

        if (MoveToTarget)
        {
            AllyUnit.Hero.transform.position = start_pos;
        }

        GameObject explosion_obj = Instantiate(ExplosionObj.gameObject, start_pos, ExplosionObj.transform.rotation);
        Explosion explosion = explosion_obj.GetComponent<Explosion>();

        explosion.SetTargets(Targets_Trs);
        // Damage multiplies three factors: a hero value of 20, DmgMultiple 1.5 and DamageScale 0.8
        // give 24.
        explosion.SetDamage(AllyUnit.Hero.DamegeXDamageScale * DmgMultiple * DamageScale);

        // Always true; the coroutine ignores the result.
        return true;
    }
}
