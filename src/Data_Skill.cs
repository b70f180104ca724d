using UnityEngine;

/// <summary>
/// A skill button's data. The skill named "Jump" opens the jump; any other skill plays its
/// FallingSymbolGroup, whose SkillEvent fires when the symbols end.
/// </summary>
public class Data_Skill : MonoBehaviour {
	public int NameKey;
	public FallingSymbolGroup Group;
	/// <summary>
	/// Mana taken on use, as a fraction of the full bar; 0 is free.
	/// </summary>
	public float Cost;

	/// <summary>
	/// When mana is short, ManaSystem.Cost plays NoMana and nothing starts.
	/// </summary>
	public void Use(AllyTeam team){
		if(Cost > 0 && !ManaSystem.Cost(Cost)){ return; }
		if(name == "Jump"){
			FindObjectOfType<JumpSystem>().DoJump();
		}else{
			// AddSymbolGroup builds and plays the group itself; FallingSystem.Play is not needed.
			Group.AddFallingSystem();
		}
	}
}
