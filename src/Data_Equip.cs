using UnityEngine;

/// <summary>
/// Base of all equipment data. ID is unique within its category (it is the save bit). Fractions
/// such as def 0.15 mean 15%; Data_Hero adds the stats of what it wears.
/// </summary>
public class Data_Equip : MonoBehaviour {
	public int ID;
	public bool Unlock;
	public Sprite Icon;
	public int ItemName;
	public int ItemInfo;
	public int Price;

	public float addHp;
	/// <summary>
	/// Never null: it defaults to a 0–0 range, which gets no row on the info panels.
	/// </summary>
	public Damage dmg = new Damage(0, 0);
	public float def;
	public float spdMultiple;
	public float atkMultiple;
	public float atkUnitBuff;
	public float defUnitBuff;
	public float spdUnitBuff;
	public float GoldFind;
	public float HPR;
	public float MPR;
	public float CDR;
	/// <summary>
	/// Damage multiplier of the jump dash; the dash only happens when the hero's total is above 0.
	/// </summary>
	public float Dash;
}
