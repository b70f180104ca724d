/*
 * Gives components on a projectile lazy, cached access to the Projection component they require.
 */
using UnityEngine;
[RequireComponent(typeof(Projection))]
public class ProjectionEvent : MonoBehaviour
{
    Projection _projection;
    public Projection projection
    { get {
            if(_projection == null)
            {
                _projection = GetComponent<Projection>();
            }
            return _projection;
        } }

}
