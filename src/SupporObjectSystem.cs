using UnityEngine;

/// <summary>
/// Places a stage's support objects (chests, carts and the like) and objects dropped during the
/// run; all of them are children of this object, so Clear removes them.
/// </summary>
public class SupporObjectSystem : MonoBehaviour {

	static SupporObjectSystem Main;

	void Start () {
		Main = this;
	}

	/// <summary>
	/// Spreads the stage's objects like TrapSystem spreads traps: even gaps over the stage minus
	/// one screen width, offset by 16 and jittered by up to ±20% of a gap. Each keeps the height
	/// and depth of its prefab.
	/// </summary>
	public void LoadSupporObject(Data_Stage stage){
		float screenLength = ViewInfo.ScreenWorldSize.x;
		float length = stage.Length - screenLength;
		if(length <= 0){
			length = stage.Length;
		}
		float gap = length / (stage.SupporObjects.Count + 1);
		int slot = 1;
		foreach(GameObject prefab in stage.SupporObjects){
			Vector3 pos = prefab.transform.position;
			pos.x = 16f + gap * slot;
			pos.x += gap * Random.Range(-1f,1f) * 0.2f;
			Create(prefab, pos, true);
			slot++;
		}
	}

	/// <summary>
	/// Makes a copy of obj at pos under the system; active says whether the copy starts active
	/// (it must be active for its coroutines, e.g. GetEquip's flight).
	/// </summary>
	public static GameObject AddObject(GameObject obj, Vector3 pos, bool active){
		return Main.Create(obj, pos, active);
	}

	GameObject Create(GameObject obj, Vector3 pos, bool active){
		GameObject clone = Instantiate(obj, pos, obj.transform.rotation);
		clone.SetActive(active);
		clone.transform.parent = transform;
		return clone;
	}

	public void Clear(){
		foreach(Transform child in transform){
			Destroy(child.gameObject);
		}
	}
}
