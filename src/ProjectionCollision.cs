/*
 * Distance-based hit testing for a projectile. After SetTransform and SetTargets, each DoCollision
 * call compares the projectile's XY position with every listed target. Any target within
 * CollisionRange is reported through OnUnitGetHit.Main. Flags decide whether the projectile is
 * destroyed on a hit, whether a target can be hit again, or whether all targets are dropped after
 * the first hit. A cooldown limits how often the test runs.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class ProjectionCollision
{ 
    Transform transform;
    public List<Transform> CollisionTargets = new List<Transform>();
    public float CollisionRange = 1f;
    public bool CollisionDestroy = false;
    public bool CollisionTargetsOnlyHit = false;
    public bool CollisionOnlyHit = false;
    public float CollisionCoolDown = 0f;
    public Damage damage;
    public float KonkBackTime = 0;
    public bool isSkill = false;
    float CollisionCoolDownCount = 0f;
    public bool isHitDamage = true;
    public Vector2 KonkBack = Vector2.zero;
    public ProjectionCollision()
    {

    }
    public void SetTransform(Transform trs)
    {
        transform = trs;
    }
    public void SetTargets(List<Transform> tgs)
    {
        // Copies the entries, so later changes to the caller's list do not affect these targets.
        CollisionTargets.Clear();
        foreach (Transform t in tgs)
        {
            CollisionTargets.Add(t);
        }
    }
    public bool DoCollision()
    {
        bool isHit = false;
        if (CollisionTargets.Count == 0)
        {
            return false;
        }
        // With a cooldown of 0.5, the test runs only on frames where the counter reaches 0.5, and
        // the excess carries into the next period.
        if (CollisionCoolDown>0f)
        {
            CollisionCoolDownCount += Time.deltaTime;
            if (CollisionCoolDownCount < CollisionCoolDown)
            {
                return false;
            }
            CollisionCoolDownCount -= CollisionCoolDown;
        }
        // Targets are removed after the loop, because changing a list inside its own foreach
        // throws.
        List<Transform> removeTarget = new List<Transform>();
        foreach (Transform target in CollisionTargets)
        {
            // Skips entries that are null or that refer to destroyed objects, which Unity compares
            // equal to null.
            if (target == null)
            {
                continue;
            }
            Vector3 projPos = transform.position;
            projPos.z = 0;
            Vector3 targetPos = target.position;
            targetPos.z = 0;
            if (Vector2.Distance(projPos, targetPos) < CollisionRange)
            {
                isHit = true;
                CollisionHit(target);

                if (CollisionDestroy)
                {
                    transform.SendMessage("OnProjectionDie", SendMessageOptions.DontRequireReceiver);
                    Object.Destroy(transform.gameObject);
                    break;
                }
                if (CollisionTargetsOnlyHit)
                {
                    removeTarget.Add(target);
                }
                if (CollisionOnlyHit)
                {
                    // Queues every target, so this projectile hits once in total.
                    foreach (Transform t in CollisionTargets)
                    {
                        removeTarget.Add(t);

                    }
                    break;
                }
            }
        }
        foreach (Transform t in removeTarget)
        {
            CollisionTargets.Remove(t);
        }

        return isHit;
    }
    public void SetDamage(Damage dmg)
    {
        damage = dmg;
    }
    void CollisionHit(Transform hitTarget)
    {
        transform.SendMessage("OnProjectionHit", SendMessageOptions.DontRequireReceiver);
        if(!isHitDamage)
        {
            return;
        }
        HitInfo hit = new HitInfo(transform, hitTarget);
        hit.KonkBack = KonkBack;
        hit.KonkBackTime = KonkBackTime;
        hit.isSkill = this.isSkill;
        // Without its own damage, the hit keeps the damage value that HitInfo already holds.
        if(damage != null)
        {
            hit.damage = this.damage;
        }
        OnUnitGetHit.Main(hit);
    }
}
