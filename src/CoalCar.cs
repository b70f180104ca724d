/*
 * A cart that rolls right when tapped, slows under friction and damages enemies it passes. Each
 * tap adds ForcePower to its velocity. While moving, Update advances it, reduces speed by Friction
 * per second and checks enemies inside AttackArea. Each enemy caught is hit with knockback, then
 * ignored for 0.2 s.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

public class CoalCar : TouchableObject
{
    public Damage Dmg;
    public float Friction;
    public float ForcePower = 10f;
    public Collider2D AttackArea;

    Vector3 Force = Vector3.zero;

    List<TargetableObject> CDList = new List<TargetableObject>();

    void Start()
    {

    }

    void Update()
    {
        if (Force != Vector3.zero)
        {
            transform.position += Force * Time.deltaTime;

            float decay = Friction * Time.deltaTime;
            // Speed drops linearly: ForcePower 10 with Friction 5 stops after 2 s. When speed
            // falls below one frame's decay, it is zeroed instead of reversing.
            if(Force.magnitude > decay) Force += Force.normalized * -1 * decay;
            else Force = Vector3.zero;

            HitEnemys();
        }
    }

    void HitEnemys()
    {
        foreach (TargetableObject Target in Enemys.Units)
        {
            // CDList keeps an enemy that stays in the area from being hit every frame. Only the
            // enemy's pivot point is tested.
            if (!CDList.Contains(Target))
            {
                if (AttackArea.OverlapPoint(Target.transform.position))
                {
                    HitInfo hit = new HitInfo(this, Target);
                    hit.damage = Dmg;
                    hit.KonkBack = new Vector2(10, 5);
                    hit.KonkBackTime = 1;
                    OnUnitGetHit.Main(hit);

                    StartCoroutine(AddCDTarget(Target, 0.2f));
                }
            }
        }
    }

    IEnumerator AddCDTarget(TargetableObject target, float cdTime)
    {
        // The enemy stays skipped for cdTime seconds of scaled time.
        CDList.Add(target);

        float t = 0;
        while (t < cdTime)
        {
            yield return 0;
            t += Time.deltaTime;
        }

        CDList.Remove(target);
    }

    public override void OnInputDown()
    {
        Force += Vector3.right * ForcePower;
    }
}
