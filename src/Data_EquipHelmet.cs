using UnityEngine;

/// <summary>
/// Helmet equipment data; it has no stats of its own beyond Data_Equip.
/// </summary>
public class Data_EquipHelmet : Data_Equip {
}
