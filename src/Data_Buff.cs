using UnityEngine;

/// <summary>
/// One stat buff: Tag is one of the keys BuffSystem sums (Dmg, Def, Hpr, DmgF, DefF) and Time is
/// its duration in seconds. Taking the same buff again stacks it on its UI_Buff.
/// </summary>
public class Data_Buff : MonoBehaviour {
	public Sprite Icon;
	public string Tag = "Dmg";
	public float Value;
	public float Time = 10;
}
