/*
 * A numbered scenery layer with a size; UpdateLayerObjectZ gives each direct child a random local
 * z between -0.01 and 0.
 */
using UnityEngine;

public class SceneLayer : MonoBehaviour
{
    public int Layer;
    public Vector2 size;
    public void UpdateLayerObjectZ()
    {
        foreach (Transform t in transform)
        {
            Vector3 pos = t.localPosition;
            pos.z = UnityEngine.Random.Range(0, -0.01f);
            t.localPosition = pos;
        }
    }

}
