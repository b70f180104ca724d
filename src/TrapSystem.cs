/*
 * Spawns a stage's traps and spreads them along its length. A random number of each trap type is
 * instantiated. They are placed at evenly spaced x positions with some jitter, parented here, and
 * given damage scaled by the stage and level. Clear destroys them and empties the static list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrapSystem : MonoBehaviour {

	/// <summary>
	/// Static and only emptied by Clear. Without Clear, a later LoadTrap would also move and
	/// rescale the earlier traps.
	/// </summary>
	static List<Trap> Traps = new List<Trap>();
	static float TrapLayer = -0.9f;
	public void LoadTrap(Data_Stage stage){
		int level = Game.StageLevel - 1;
		foreach(Data_Stage.TrapObj trapObj in stage.TrapObjects){
			Trap trap = trapObj.CreateObject;
			// Random.Range with ints excludes the upper bound, so the count is CountMin up to
			// CountMax minus one.
			for(int count = Random.Range(trapObj.CountMin,trapObj.CountMax),c = 0;c<count;c++){
				
				GameObject trapClone = Instantiate(trap.gameObject);
				Trap t = trapClone.GetComponent<Trap>();
				Traps.Add(t);
			}
		}

		float screenLength = ViewInfo.ScreenWorldSize.x;
		// One screen width is taken off the stage length, unless the stage is no longer than a
		// screen.
		float length = stage.Length - screenLength;
		if(length <= 0){
			length = stage.Length;
		}
		// Example: a 100-long stage with a 20-wide screen and 3 traps gives gap 20, so traps sit
		// near x 36, 56 and 76, each shifted by up to 4 either way.
		float gap = length / (Traps.Count + 1);
		int slot = 1;
		foreach(Trap trap in Traps){
			float x = 16f + gap * slot;
			x += gap * Random.Range(-1f,1f) * 0.2f;
			Vector3 pos = new Vector3(x,2,TrapLayer);
			trap.transform.position = pos;
			trap.transform.transform.parent = transform;

			// Multiplies the trap's damage by the stage's attack scale plus a growth term for each
			// level past the first.
			trap.Dmg = trap.Dmg * (stage.AtkScale + Data_Stage.UnlimitedGrowAtk * level);

			slot++;
		}
	}
	public void Clear(){
		Traps.Clear();
		// Removes every child, including any not created by LoadTrap.
		foreach(Transform child in transform){
			Destroy(child.gameObject);
		}
	}
}
