/*
 * Picks equipment rewards from groups tied to boss level, and lists shop products that are still
 * locked. Awake sets the static Main, which GetEquip and GetEquipInfo read.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemUnlock : MonoBehaviour {
	static ItemUnlock Main;
	public List<UnlockGroup> Groups;
	public List<Data_Equip> Products;

	[System.Serializable]
	public class UnlockGroup{
		public List<Data_Equip> Equips;
	}

	void Awake(){
		Main = this;
	}

	public static Data_Equip GetEquip(int BossLevel){
		List<Data_Equip> ls = new List<Data_Equip>();
		// Pools the locked equipment from the first BossLevel groups; BossLevel 2 uses groups 0
		// and 1, and levels past the group count add nothing.
		for(int i = 0 ; i < BossLevel ; i++){
			if(i >= Main.Groups.Count){ continue; }
			foreach(Data_Equip target in Main.Groups[i].Equips){
				if(!target.Unlock){ ls.Add(target); }
			}
		}
		if(ls.Count == 0){ return null; }
		return ls[Random.Range(0, ls.Count)];
	}

	public static List<Data_Equip> GetEquipInfo(int BossLevel){
		List<Data_Equip> ls = new List<Data_Equip>();
		if(BossLevel == 0){ return ls; }
		if(Main.Groups.Count > BossLevel-1){
			// Returns the group's own list, not a copy, so changes to the result change the group.
			ls = Main.Groups[BossLevel-1].Equips;
		}
		return ls;
	}

	public static List<Data_Equip> GetProducts(){
		List<Data_Equip> ls = new List<Data_Equip>();
		// Found by a scene search rather than through Main.
		foreach(Data_Equip target in FindObjectOfType<ItemUnlock>().Products){
			if(!target.Unlock){ ls.Add(target); }
		}
		return ls;
	}

}
