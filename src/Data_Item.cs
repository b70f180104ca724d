using UnityEngine;

/// <summary>
/// Item data, listed by ItemSystem.Items from the children of MainData.ItemLs.
/// </summary>
public class Data_Item : MonoBehaviour {
}
