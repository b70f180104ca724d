/*
 * Fires one or more arcing projectiles at a point after a delay scaled from the attack time.
 * Attack faces the target, stores it and schedules MakeProjection with Invoke. MakeProjection
 * pushes the attacker back, then spawns CreateCount projectiles at an offset mirrored by facing.
 * Each one is sent along a jump arc toward the stored point with random spread.
 */
using UnityEngine; 

public class AIAttackProjectionJump : AIAttack
{
    public GameObject ProjectionObj;
    public float ShootBack;

    public float ProjectionJumpMin = 1.0f;
    public float ProjectionJumpMax = 1.0f;
    public float ProjectionTime = 0.5f;
    public float ProjectionDelayLife = 1.2f;

    public float ProjectionOffset = 1f;

    public float CreateTimeScale = 0.5f;
    public bool AttackGround = true;

    public int CreateCount = 1;
    public Vector3 CreateOffset = Vector3.zero;

    private Vector3 Target;

    public override void Attack(Vector3 target, float time)
    {
        // With AttackGround, the aim point drops to ground height y = 2 before facing is computed.
        if (AttackGround) target.y = 2;
        Vector3 Direction = target - transform.position;
        projection.DoFace(Direction);
        this.Target = target;
        // Time 1.0 with CreateTimeScale 0.5 fires after 0.5 s. A second Attack before then
        // overwrites Target.
        Invoke("MakeProjection", time * CreateTimeScale);
    }

    void MakeProjection()
    {
        if(ProjectionObj == null) return;

        projection.AddForce(-projection.FaceForward * ShootBack, ShootBack * 2, ShootBack * 2f, 0);

        Vector3 start_pos = CreateOffset;
        // Only x is mirrored, so a forward offset stays in front whichever way the attacker faces.
        start_pos.x *= projection.FaceForward.x;
        start_pos += transform.position;

        for(int ProjectionCount = 0; ProjectionCount < CreateCount; ProjectionCount++)
        {
            var obj = Instantiate(ProjectionObj, start_pos, Quaternion.identity);
            obj.hideFlags = HideFlags.HideInHierarchy;

            Projection projectile = obj.GetComponent<Projection>();
            if(projectile != null)
            {
                projectile.SetDamage(damage);
                // Spread is along x only, up to ±ProjectionOffset. Arc height is random between
                // ProjectionJumpMin and ProjectionJumpMax.
                projectile.Move(Target + Vector3.left * Random.Range(-ProjectionOffset, ProjectionOffset), Random.Range(ProjectionJumpMin, ProjectionJumpMax), ProjectionTime);
                projectile.SetTargets(Targets_Trs);
                // ProjectionTime 0.5 with ProjectionDelayLife 1.2 gives 0.6 s. Factors below 1
                // count as 1, so lifetime never undercuts flight time.
                projectile.LifeTime = ProjectionTime * Mathf.Max(1, ProjectionDelayLife); 
            }
        }
    }
}
