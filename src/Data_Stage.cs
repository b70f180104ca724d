using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One stage: its length, map, enemy teams, boss, traps and other objects. Positions along the
/// stage are x in world units from the start.
/// </summary>
public class Data_Stage : MonoBehaviour {
	[System.Serializable]
	public class TrapObj {
		public Trap CreateObject;
		/// <summary>
		/// The count is Random.Range(CountMin, CountMax), so CountMax itself never comes up.
		/// </summary>
		public int CountMin;
		public int CountMax;
	}

	/// <summary>
	/// Trap damage grows by this much per stage level: AtkScale + UnlimitedGrowAtk * (level - 1).
	/// </summary>
	public static float UnlimitedGrowAtk = 0.1f;

	public float Length;
	public int AddLevel = 1;
	/// <summary>
	/// Boss prefab; a stage with a boss counts as a boss stage.
	/// </summary>
	public EnemyBoss Boss;
	public MapStyle mapStyle;
	/// <summary>
	/// The squad waits for the next button instead of moving on by itself.
	/// </summary>
	public bool isButtonNext;
	public int Title;
	public Data_Stage Next;
	public float AtkScale = 1;
	public List<TrapObj> TrapObjects = new List<TrapObj>();
	/// <summary>
	/// Enemy team prefabs that Enemys.Create places along the stage.
	/// </summary>
	public List<EnemyTeam> EnemyTeams = new List<EnemyTeam>();
	/// <summary>
	/// Prefabs that SupporObjectSystem places along the stage.
	/// </summary>
	public List<GameObject> SupporObjects = new List<GameObject>();
	/// <summary>
	/// Prefabs created as they are, at their own positions, when the stage starts.
	/// </summary>
	public List<GameObject> OtherObjects = new List<GameObject>();

	/// <summary>
	/// Creates an active copy of each of OtherObjects; the game destroys them when the stage ends.
	/// </summary>
	public List<GameObject> GetOtherObjects(){
		List<GameObject> ls = new List<GameObject>();
		foreach(GameObject obj in OtherObjects){
			GameObject clone = Instantiate(obj);
			clone.SetActive(true);
			ls.Add(clone);
		}
		return ls;
	}
}
