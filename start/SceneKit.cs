// Small helpers for the scene code: objects made as the Unity editor's hierarchy and inspector
// would hold them (a GameObject under a parent at a position, with a component; a prefab asset).
using UnityEngine;

static class SceneKit
{
    /// <summary>A GameObject under parent (null for a root) at a local position, active or not.</summary>
    public static GameObject Node(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>A GameObject with the component T, which is returned.</summary>
    public static T Node<T>(string name, Transform parent, float x = 0, float y = 0, bool active = true) where T : Component
    {
        return Node(name, parent, x, y, active).AddComponent<T>();
    }

    /// <summary>A prefab asset: outside the scene; Instantiate gives live copies.</summary>
    public static GameObject Prefab(string name)
    {
        return StandIn.MakeAsset(new GameObject(name));
    }
}
