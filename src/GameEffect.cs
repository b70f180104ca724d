using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Visual effects cloned from prefabs, found by name in Effects. The clones are removed after
/// LifeTime seconds.
/// </summary>
public class GameEffect : MonoBehaviour
{
    static GameEffect Main;
    public List<GameObject> Effects = new List<GameObject>();
    public float LifeTime = 1;

    void Start()
    {
        Main = this;
    }

    public static void Create(string name, Vector3 position)
    {
        Create(Main.Effects.Find(e => e.name == name), position);
    }

    public static void Attach(string name, Component target, Vector3 offset)
    {
        Attach(Main.Effects.Find(e => e.name == name), target, offset);
    }

    /// <summary>
    /// The clone follows the target, offset in world units from its position.
    /// </summary>
    public static void Attach(GameObject effect, Component target, Vector3 offset)
    {
        GameObject go = Create(effect, target.transform.position + offset);
        go.transform.SetParent(target.transform);
    }

    static GameObject Create(GameObject effect, Vector3 position)
    {
        GameObject go = Instantiate(effect, position, effect.transform.rotation);
        go.SetActive(true);
        Destroy(go, Main.LifeTime);
        return go;
    }
}
