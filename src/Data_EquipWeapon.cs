/*
 * Weapon equipment data: paper doll pieces, motion type, attack speed, skill and range.
 */
using UnityEngine;

public class Data_EquipWeapon : Data_Equip {
	public PaperDollFitting LeftSkin;
	public PaperDollFitting RightSkin;
	public int MotionType = 1;
	public float AttackSpeed = 0.8f;
	public Data_Skill skill;
	public float RangeMax;
	public float RangeMin;
}
