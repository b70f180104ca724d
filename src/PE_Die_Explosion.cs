/*
 * Spawns an explosion when its projectile's lifetime ends, at the projectile's position plus
 * Offset, hitting the projectile's collision targets with its damage scaled by DamageScale.
 */
using UnityEngine;
using System.Collections.Generic;

public class PE_Die_Explosion : ProjectionEvent
{
    public Explosion ExplosionObj;
    public Vector3 Offset = Vector3.zero;
    public float DamageScale = 1f;

    void OnProjectionDie()
    {
        Vector3 position = transform.position + Offset;
        List<Transform> targets = projection.MyCollision.CollisionTargets;
        Damage dmg = projection.MyCollision.damage * DamageScale;
        ExplosionObj.Create(position, targets, dmg);
    }

    void OnProjectionHit() { }

    void OnProjectionStart() { }
}
