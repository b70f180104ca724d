using UnityEngine;

/// <summary>
/// Adornment equipment data; the hero wears two, both listed from the same pool.
/// </summary>
public class Data_EquipAdornment : Data_Equip {
}
