using UnityEngine;
using System.Collections.Generic;
using Meltenix.Transcoding;

/// <summary>
/// The hero class and its five equipment slots; every stat getter adds what it wears. Empty slots
/// are null.
/// </summary>
public class Data_Hero : Data_Class {
	public Data_EquipWeapon Weapon;
	public Data_EquipHelmet Helmet;
	public Data_EquipArmor Armor;
	public Data_EquipAdornment Adornment1;
	public Data_EquipAdornment Adornment2;

	/// <summary>
	/// The worn items, empty slots skipped; an adornment worn in both slots counts twice.
	/// </summary>
	List<Data_Equip> Equips{
		get{
			List<Data_Equip> ls = new List<Data_Equip>();
			if(Weapon != null){ ls.Add(Weapon); }
			if(Helmet != null){ ls.Add(Helmet); }
			if(Armor != null){ ls.Add(Armor); }
			if(Adornment1 != null){ ls.Add(Adornment1); }
			if(Adornment2 != null){ ls.Add(Adornment2); }
			return ls;
		}
	}

	/// <summary>
	/// (Atk + every dmg) scaled by 1 + the sum of atkMultiple; always a new Damage.
	/// </summary>
	public override Damage GetAtk(){
		Damage atk = Atk;
		float scale = 1;
		foreach(Data_Equip e in Equips){
			atk = atk + e.dmg;
			scale += e.atkMultiple;
		}
		return atk * scale;
	}

	/// <summary>
	/// The weapon's AttackSpeed replaces the class Hps, scaled by 1 + the sum of spdMultiple.
	/// </summary>
	public override float GetHps(){
		float hps = Weapon != null ? Weapon.AttackSpeed : Hps;
		return hps * (1 + Sum(e => e.spdMultiple));
	}

	/// <summary>
	/// The sum of one stat over what it wears.
	/// </summary>
	float Sum(System.Func<Data_Equip, float> stat){
		float sum = 0;
		foreach(Data_Equip e in Equips){ sum += stat(e); }
		return sum;
	}

	public override float GetHP(){ return HP + Sum(e => e.addHp); }

	public override float GetDef(){ return Def + Sum(e => e.def); }

	public float GetDash(){ return Sum(e => e.Dash); }

	/// <summary>
	/// A coin multiplier: 1 plus the sum of GoldFind, so 0.2 worn gives 1.2.
	/// </summary>
	public float GetGoldFind(){ return 1 + Sum(e => e.GoldFind); }

	public float GetMpr(){ return Sum(e => e.MPR); }

	public float GetHpr(){ return Sum(e => e.HPR); }

	public float GetCDr(){ return Sum(e => e.CDR); }

	/// <summary>
	/// The "Hero" block of the save: the ID worn in each slot, -1 for an empty slot.
	/// </summary>
	public Url GetSaveData(){
		Url data = new Url("Hero");
		data["Weapon"] = Weapon != null ? Weapon.ID : -1;
		data["Helmet"] = Helmet != null ? Helmet.ID : -1;
		data["Armor"] = Armor != null ? Armor.ID : -1;
		data["Adornment1"] = Adornment1 != null ? Adornment1.ID : -1;
		data["Adornment2"] = Adornment2 != null ? Adornment2.ID : -1;
		return data;
	}

	/// <summary>
	/// Puts back the saved items. With no Hero block (null), or an ID no item has, the slot keeps
	/// what it wears.
	/// </summary>
	public void LoadData(Url data){
		if(data == null){ return; }

		Data_EquipWeapon weapon = ItemSystem.GetWeaponById(data["Weapon"]);
		if(weapon != null){ Weapon = weapon; }

		Data_EquipHelmet helmet = ItemSystem.GetHelmetById(data["Helmet"]);
		if(helmet != null){ Helmet = helmet; }

		Data_EquipArmor armor = ItemSystem.GetArmorById(data["Armor"]);
		if(armor != null){ Armor = armor; }

		Data_EquipAdornment adornment1 = ItemSystem.GetAdornmentById(data["Adornment1"]);
		if(adornment1 != null){ Adornment1 = adornment1; }

		Data_EquipAdornment adornment2 = ItemSystem.GetAdornmentById(data["Adornment2"]);
		if(adornment2 != null){ Adornment2 = adornment2; }
	}
}
