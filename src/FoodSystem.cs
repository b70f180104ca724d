/*
 * Static registry of spawned food: CreateFood clones a random asset at z -50 and tracks it, Remove
 * untracks and destroys one, and Clear destroys all tracked food.
 */
using UnityEngine;
using System.Collections.Generic;

public class FoodSystem : MonoBehaviour {
	
	static FoodSystem Main;
	public List<Food> Assets = new List<Food>();
	static List<Food> Foods = new List<Food>();

	void Start ()
	{
		Main = this;		
	}

	public static void CreateFood(Vector3 pos)
	{

		// Needs Start to have set Main and at least one entry in Assets.
		Food f = Main.Assets [Random.Range(0 , Main.Assets.Count)];
		pos.z = -50;
		GameObject go = Instantiate (f.gameObject, pos, f.transform.rotation); 
		go.SetActive (true);
		f = go.GetComponent<Food>();
		Foods.Add (f);
	}

	public static void Remove(Food food)
	{
		Foods.Remove (food);
		Destroy (food.gameObject);
	}

	public static void Clear()
	{
		foreach (Food f in Foods) {
			Destroy (f.gameObject);
		}
		Foods.Clear ();
	}
}
