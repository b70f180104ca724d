/*
 * Produces a falling step with a bounce. Gravity accumulates into the velocity GraviteForce, and a
 * step that would reach Ground is cut short to land exactly on it.
 */
using UnityEngine;
[System.Serializable]
public class DynamicGravity : DynamicBehavior
{
    public Vector3 Gravity;
    [System.NonSerialized]
    public Vector3 GraviteForce;
    public float Resiliency;
    public float Ground = 2.0f;

    public DynamicGravity()
    {
    }
    public DynamicGravity(Vector3 gravity)
    {
        Gravity = gravity ;
    }
    protected override Vector3 Update()
    {
        GraviteForce += Gravity * Time.deltaTime;
        Vector3 calc = GraviteForce * Time.deltaTime;
        if(transform.position.y + calc.y <= Ground)
        {
            // Reflects the vertical velocity scaled by Resiliency, so falling at -4 with
            // Resiliency 0.5 rebounds at 2.
            GraviteForce.y = -GraviteForce.y * Resiliency;
            calc.y = -(transform.position.y - Ground);
        }
        return calc;
    }
}
