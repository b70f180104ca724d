/*
 * Gives access to item and equipment data held as components under five parent transforms. The
 * constructor stores the newest instance in Main, and the static ID lookups search that instance,
 * so one must be built first; MainData.Awake does this. The lists are gathered fresh from the
 * children on each call.
 */
using UnityEngine;

public class ItemSystem {
	static ItemSystem Main;
	Transform Item;
	Transform Weapon;
	Transform Helmet;
	Transform Armor;
	Transform Adornment;
	public ItemSystem(Transform item, Transform weapon, Transform helmet, Transform armor, Transform adornment){
		Item = item;
		Helmet = helmet;
		Armor = armor;
		Adornment = adornment;
		Weapon = weapon;
		Main = this;
	}

	/// <summary>
	/// Each read makes a new array, so keep the result when it is used in a loop.
	/// </summary>
	public Data_Item[] Items { get { return Item.GetComponentsInChildren<Data_Item>(); } }
	public Data_EquipWeapon[] Weapons { get { return Weapon.GetComponentsInChildren<Data_EquipWeapon>(); } }
	public Data_EquipHelmet[] Helmets { get { return Helmet.GetComponentsInChildren<Data_EquipHelmet>(); } }
	public Data_EquipArmor[] Armors { get { return Armor.GetComponentsInChildren<Data_EquipArmor>(); } }
	public Data_EquipAdornment[] Adornments { get { return Adornment.GetComponentsInChildren<Data_EquipAdornment>(); } }

	/// <summary>
	/// A linear search: the first child with a matching ID wins, and an unknown ID gives null.
	/// </summary>
	public static Data_EquipWeapon GetWeaponById(int id){
		foreach(Data_EquipWeapon target in Main.Weapon.GetComponentsInChildren<Data_EquipWeapon>()){
			if(target.ID == id){ return target; }
		}
		return null;
	}

	public static Data_EquipArmor GetArmorById(int id){
		foreach(Data_EquipArmor target in Main.Armor.GetComponentsInChildren<Data_EquipArmor>()){
			if(target.ID == id){ return target; }
		}
		return null;
	}

	public static Data_EquipHelmet GetHelmetById(int id){
		foreach(Data_EquipHelmet target in Main.Helmet.GetComponentsInChildren<Data_EquipHelmet>()){
			if(target.ID == id){ return target; }
		}
		return null;
	}

	public static Data_EquipAdornment GetAdornmentById(int id){
		foreach(Data_EquipAdornment target in Main.Adornment.GetComponentsInChildren<Data_EquipAdornment>()){
			if(target.ID == id){ return target; }
		}
		return null;
	}
}
