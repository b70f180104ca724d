using UnityEngine;

/// <summary>
/// Armor equipment data; it has no stats of its own beyond Data_Equip.
/// </summary>
public class Data_EquipArmor : Data_Equip {
}
