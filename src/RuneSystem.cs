/*
 * Spawns runes at a position from the Runes or RareRunes prefab lists, and tracks the live clones
 * in a static list. It destroys them one at a time or all at once. Start must have run first,
 * because the static methods use Main.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneSystem : MonoBehaviour
{
    static RuneSystem Main;
    public List<Rune> Runes = new List<Rune>();
    public List<Rune> RareRunes = new List<Rune>();
    static List<Rune> InScene = new List<Rune>();

	// Use this for initialization
	void Start ()
    {
        Main = this;
	}

    public static void CreateRune(Vector3 pos)
    {
        Rune prefap = Main.Runes[UnityEngine.Random.Range(0, Main.Runes.Count)];
        GameObject clone = GameObject.Instantiate(prefap.gameObject, pos, prefap.transform.rotation);
        // Clones are activated explicitly, so the prefabs can stay inactive.
        clone.SetActive(true);
        prefap = clone.GetComponent<Rune>();
        InScene.Add(prefap);
    }
    public static void CreateRareRune(Vector3 pos)
    {
        Rune prefap = Main.RareRunes[UnityEngine.Random.Range(0, Main.RareRunes.Count)];
        GameObject clone = GameObject.Instantiate(prefap.gameObject, pos, prefap.transform.rotation);
        clone.SetActive(true);
        prefap = clone.GetComponent<Rune>();
        InScene.Add(prefap);
    }
    public static void Remove(Rune rune)
    {
        // Rune calls this both on expiry and on pickup, which keeps InScene in step with the
        // scene.
        InScene.Remove(rune);
        Destroy(rune.gameObject);
    }
    public static void Clear()
    {
        foreach(Rune r in InScene)
        {
            Destroy(r.gameObject);
        }
        InScene.Clear();
    }
}
