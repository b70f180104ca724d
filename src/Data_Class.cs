using UnityEngine;

/// <summary>
/// A unit class: the unit prefab and its base stats. AllyTeam builds a team from it; the getters
/// are virtual so Data_Hero can add what it wears.
/// </summary>
public class Data_Class : MonoBehaviour {
	/// <summary>
	/// Key stored in the save for the team slots; GetClassByName looks it up.
	/// </summary>
	public string Name;
	/// <summary>
	/// Unit prefab (AllyUnit with UnitSkin, Projection, AIFight, Animator).
	/// </summary>
	public AllyUnit BaseType;
	/// <summary>
	/// Team HP pool, shared by the whole team.
	/// </summary>
	public float HP;
	/// <summary>
	/// Damage reduction as a fraction, e.g. 0.25 takes a quarter off each hit.
	/// </summary>
	public float Def;
	public Damage Atk;
	/// <summary>
	/// Hits per second.
	/// </summary>
	public float Hps = 1;
	public float Mov;
	public bool Unlock;
	public int NameKey;
	public int InfoKey;

	public virtual Damage GetAtk(){
		return Atk;
	}

	public virtual float GetHps(){
		return Hps;
	}

	public float GetMov(){
		return Mov;
	}

	public virtual float GetHP(){
		return HP;
	}

	public virtual float GetDef(){
		return Def;
	}

	/// <summary>
	/// A new live copy of BaseType; AllyTeam names and parents it.
	/// </summary>
	public AllyUnit GetUnit(){
		return Instantiate(BaseType);
	}

	/// <summary>
	/// Searches the hero and the classes under MainData by Name; null for an unknown name.
	/// </summary>
	public static Data_Class GetClassByName(string className){
		if(MainData.Hero.Name == className){ return MainData.Hero; }
		foreach(Data_Class target in MainData.GetClass()){
			if(target.Name == className){ return target; }
		}
		return null;
	}
}
