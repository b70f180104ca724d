using UnityEngine;
using System.Collections.Generic;

public class TrapSystem : MonoBehaviour {

	/// <summary>
	/// Static list is shared across instances and only emptied by Clear.
	/// </summary>
	static List<Trap> Traps = new List<Trap>();
	static float TrapLayer = -0.9f;
	public void LoadTrap(Data_Stage stage){
		int level = Game.StageLevel - 1;
		foreach(Data_Stage.TrapObj i in stage.TrapObjects){
			Trap trap = i.CreateObject;
			// Random.Range with ints excludes CountMax, so the count runs CountMin..CountMax-1.
			for(int f = Random.Range(i.CountMin,i.CountMax),c = 0;c<f;c++){
				
				GameObject trapClone = Instantiate(trap.gameObject);
				Trap t = trapClone.GetComponent<Trap>();
				Traps.Add(t);
			}
		}

		float screenLength = ViewInfo.ScreenWorldSize.x;
		// Traps are spread over the stage minus one screen width, or the whole stage if it is
		// shorter than a screen.
		float length = stage.Length - screenLength;
		if(length <= 0){
			length = stage.Length;
		}
		// Even spacing with Traps.Count+1 gaps, offset by 16 and jittered by up to ±20% of a gap.
		float sp = length / (Traps.Count + 1);
		int si = 1;
		foreach(Trap i in Traps){
			float x = 16f + sp * si;
			x += sp * Random.Range(-1f,1f) * 0.2f;
			Vector3 pos = new Vector3(x,2,TrapLayer);
			i.transform.position = pos;
			i.transform.transform.parent = transform;

			// Example: AtkScale 1, UnlimitedGrowAtk 0.1, StageLevel 3 multiplies damage by 1.2.
			i.Dmg = i.Dmg * (stage.AtkScale + Data_Stage.UnlimitedGrowAtk * level);

			si++;
		}
	}
	public void Clear(){
		Traps.Clear();
		foreach(Transform i in transform){
			Destroy(i.gameObject);
		}
	}
}
