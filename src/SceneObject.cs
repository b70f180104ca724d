/*
 * A placeable scenery prefab. Create clones it, strips this component from the clone, and puts the
 * clone under a parent at pos plus offset; width sets spacing in MapStyleCustom.
 */
using UnityEngine;

public class SceneObject : MonoBehaviour
{
    public Vector3 offset;
    public float width;

    public GameObject Create(Vector3 pos, Transform parent)
    {
        GameObject calc = GameObject.Instantiate<GameObject>(this.gameObject);
        GameObject.Destroy(calc.GetComponent<SceneObject>());

        calc.transform.parent = parent;
        calc.transform.localPosition = pos + offset;

        return calc;
    }
}
