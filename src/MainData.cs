/*
 * Holds game-wide state in statics: the hero, the team by slot, money, best level and the item
 * system. Awake fills in defaults from the inspector fields, then Load overwrites them from a
 * single PlayerPrefs string. Save writes that string as a MainData record joined with the hero's
 * own record. Unlock flags are stored as one bit set per equipment kind, indexed by ID. Two
 * methods unlock all equipment or wipe the save on their 26th call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MainData : MonoBehaviour {
	public static MainData mono;
	public static bool isFirstGame = true;
	public static Data_Hero Hero;
	public static Dictionary<string, Data_Class> TeamDic = new Dictionary<string, Data_Class>();
	public static int Money = 0;
	public static int BestLevel = 0;
	public static Data_EquipWeapon EquipWeapon;
	public static Data_Skill Skill{get{ return Hero.Weapon.skill; }}
	public static ItemSystem Items;
	public Data_Hero DefualHero;
	public List<Data_Class> DefualTeams;
	public Transform ClassLs;
	public Transform WeaponLs;
	public Transform HelmetLs;
	public Transform ArmorLs;
	public Transform AdornmentLs;
	public Transform ItemLs;

	int unlockCount;
	int ClearDataunlockCount;

	public void Awake(){
		mono = this;
		Hero = DefualHero;
		// DefualTeams needs at least three entries, one each for Front, Center and Back.
		TeamDic["Front"] = DefualTeams[0];
		TeamDic["Center"] = DefualTeams[1];
		TeamDic["Back"] = DefualTeams[2];
		Items = new ItemSystem(ItemLs, WeaponLs, HelmetLs, ArmorLs, AdornmentLs);
		// Load reads mono, so it must come after mono is set above.
		Load();
	}

	public static bool CostMoney(int money){
		// Deducts only when Money covers the cost; otherwise Money is left unchanged.
		if(Money >= money){
			Money -= money;
			return true;
		}
		return false;
	}

	public static List<Data_Class> GetClass(){
		List<Data_Class> classes = new List<Data_Class>();
		foreach(Data_Class target in mono.GetComponentsInChildren<Data_Class>()){
			// The hero is left out of the list.
			if(target != Hero){ classes.Add(target); }
		}
		return classes;
	}

	public static void Save(){
		Meltenix.Transcoding.Url data = new Meltenix.Transcoding.Url("MainData");
		data["Money"] = Money;
		data["Best"] = BestLevel;

		Meltenix.Transcoding.BitArray bits = new Meltenix.Transcoding.BitArray();
		foreach(Data_EquipWeapon target in mono.WeaponLs.GetComponentsInChildren<Data_EquipWeapon>()){
			// Only unlocked IDs set a bit; a locked one leaves its bit clear.
			if(target.Unlock){ bits[target.ID] = true; }
		}
		data["Weapons"] = bits.data;

		bits = new Meltenix.Transcoding.BitArray();
		foreach(Data_EquipHelmet target in mono.HelmetLs.GetComponentsInChildren<Data_EquipHelmet>()){
			if(target.Unlock){ bits[target.ID] = true; }
		}
		data["Helmets"] = bits.data;

		bits = new Meltenix.Transcoding.BitArray();
		foreach(Data_EquipArmor target in mono.ArmorLs.GetComponentsInChildren<Data_EquipArmor>()){
			if(target.Unlock){ bits[target.ID] = true; }
		}
		data["Armors"] = bits.data;

		bits = new Meltenix.Transcoding.BitArray();
		foreach(Data_EquipAdornment target in mono.AdornmentLs.GetComponentsInChildren<Data_EquipAdornment>()){
			if(target.Unlock){ bits[target.ID] = true; }
		}
		data["Adornment"] = bits.data;

		Meltenix.Transcoding.Url hero = Hero.GetSaveData();
		data["Team1"] = TeamDic["Front"].Name;
		data["Team2"] = TeamDic["Center"].Name;
		data["Team3"] = TeamDic["Back"].Name;

		// Both records are joined into one string under the HeroG key.
		PlayerPrefs.SetString("HeroG", (data+hero).Data);
		PlayerPrefs.Save();
	}

	public static void Load(){
		// With no save, the defaults from Awake stay and isFirstGame stays true.
		if(!PlayerPrefs.HasKey("HeroG")){ return; }
		try{
			Meltenix.Transcoding.Url data = null, hero = null;
			// The records are told apart by name.
			foreach(Meltenix.Transcoding.Url target in new Meltenix.Transcoding.Urls(PlayerPrefs.GetString("HeroG"))){
				if(target.name == "MainData"){ data = target; }
				if(target.name == "Hero"){ hero = target; }
			}

			Money = data["Money"];
			BestLevel = data["Best"];

			Meltenix.Transcoding.BitArray bits = new Meltenix.Transcoding.BitArray((string)data["Weapons"]);
			foreach(Data_EquipWeapon target in mono.WeaponLs.GetComponentsInChildren<Data_EquipWeapon>()){
				// Load only ever sets Unlock to true; items whose bit is clear keep whatever flag
				// the scene gave them.
				if(bits.Contains(target.ID)){ target.Unlock = true; }
			}

			bits = new Meltenix.Transcoding.BitArray((string)data["Helmets"]);
			foreach(Data_EquipHelmet target in mono.HelmetLs.GetComponentsInChildren<Data_EquipHelmet>()){
				if(bits.Contains(target.ID)){ target.Unlock = true; }
			}

			bits = new Meltenix.Transcoding.BitArray((string)data["Armors"]);
			foreach(Data_EquipArmor target in mono.ArmorLs.GetComponentsInChildren<Data_EquipArmor>()){
				if(bits.Contains(target.ID)){ target.Unlock = true; }
			}

			bits = new Meltenix.Transcoding.BitArray((string)data["Adornment"]);
			foreach(Data_EquipAdornment target in mono.AdornmentLs.GetComponentsInChildren<Data_EquipAdornment>()){
				if(bits.Contains(target.ID)){ target.Unlock = true; }
			}

			// A saved team name that matches no class keeps the default for that slot.
			Data_Class t1 = Data_Class.GetClassByName(data["Team1"]);
			if(t1 != null){ TeamDic["Front"] = t1; }

			Data_Class t2 = Data_Class.GetClassByName(data["Team2"]);
			if(t2 != null){ TeamDic["Center"] = t2; }

			Data_Class t3 = Data_Class.GetClassByName(data["Team3"]);
			if(t3 != null){ TeamDic["Back"] = t3; }

			Hero.LoadData(hero);

			// Reached only if every step above succeeded.
			isFirstGame = false;
		}catch{
			PlayerPrefs.DeleteKey("HeroG");
			PlayerPrefs.Save();
		}
	}

	public void UnlockAllEquip(){
		// Fires on the 26th call only, since the count keeps rising after it.
		if(unlockCount == 25){
			Sound.Play("Explosion01");
			foreach(Data_Equip target in FindObjectsOfType<Data_Equip>()){ target.Unlock = true; }
		}
		unlockCount++;
	}

	public void ClearSaveData_Dep(){
		if(ClearDataunlockCount == 25){
			Sound.Play("Explosion01");
			ClearSaveData();
		}
		ClearDataunlockCount++;
	}

	public void ClearSaveData(){
		PlayerPrefs.DeleteKey("HeroG");
		PlayerPrefs.Save();
		Application.Quit();
	}

}
