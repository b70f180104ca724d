/*
 * Gathers every AllyTeam under this object into a static list and gives callers one place to read
 * or command the whole party. Teams is filled in Start from child components. Each property loops
 * over it, and the setters fan values out to the teams, which pass them on to their units.
 * LoadTeam builds the squads from MainData, using the static team slots that AllyTeam.Start sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class Allys : MonoBehaviour {

	/// <summary>
	/// Static and cleared in Start, so it always holds the teams under the most recently started
	/// Allys.
	/// </summary>
	public static List<AllyTeam> Teams = new List<AllyTeam>();

	/// <summary>
	/// Builds a new list on each read and includes dead units.
	/// </summary>
	public static List<AllyUnit> Units{
		get{
			List<AllyUnit> list = new List<AllyUnit>();
			for(int i = 0;i<Teams.Count;i++){
				AllyTeam t = Teams[i];
				for(int c = 0;c<t.Units.Count;c++){
					list.Add(t.Units[c]);
				}
			}
			
			return list;
		}
	}
	public float Spacing = 3f;

	public float DamageScale{
		set{
			for(int i = 0;i<Teams.Count;i++){
				Teams[i].DamageScale = value;
			}
		}
	}

	public float BuffDamageReduction{
		set{
			for(int i = 0;i<Teams.Count;i++){
				Teams[i].BuffDamageReduction = value;
			}
		}
	}

	public float BuffHpRecovery{
		set{
			for(int i = 0;i<Teams.Count;i++){
				Teams[i].BuffHpRecovery = value;
			}
		}
	}

	/// <summary>
	/// Averages the focus points of living teams, so each team counts equally whatever its size.
	/// Example: team focuses at x 2 and x 6 give x 4. With no living team it returns zero.
	/// </summary>
	public Vector3 Focus{
		get{
			Vector3 position  = Vector3.zero;
			int count = 0;
			for(int i = 0;i<Teams.Count;i++){
				AllyTeam t = Teams[i];
				if(t.isAllDead){
					continue;
				}
				position += t.Focus;
				count ++;
			}
			if(count != 0){
				return position / count;
			}
			return position;
		}
	}

	/// <summary>
	/// Position of the living unit furthest along x. The search starts at the origin, so only units
	/// with x above 0 can be picked, and zero is returned when none are.
	/// </summary>
	public Vector3 First{
		get{
			Vector3 position = Vector3.zero;
			for(int i = 0;i<Teams.Count;i++){
				AllyTeam t = Teams[i];
				for(int v = 0;v<t.Units.Count;v++){
					AllyUnit u = t.Units[v];
					if(u.isDead){
						continue;
					}
					if(u.transform.position.x > position.x){
						position = u.transform.position;
					}
				}
			}
			return position;
		}
	}

	/// <summary>
	/// The key strings must exist in MainData.TeamDic, and the Front, Center, Back and Hero teams
	/// must already have run Start.
	/// </summary>
	public void LoadTeam(){
		AllyTeam.Front.SetTeam(MainData.TeamDic["Front"]);
		AllyTeam.Center.SetTeam(MainData.TeamDic["Center"]);
		AllyTeam.Back.SetTeam(MainData.TeamDic["Back"]);

		AllyTeam.Hero.SetHero(MainData.Hero);
	}

	/// <summary>
	/// Looks teams up by GameObject name through AllyTeam's static map, not through this object's
	/// list.
	/// </summary>
	public AllyTeam this[string key]{
		get{return AllyTeam.Teams[key];}
	}

	public bool isAllDead{
		get{
			for(int i = 0;i<Teams.Count;i++){
				if(!Teams[i].isAllDead){
					return false;
				}
			}
			return true;
		}
	}

	public void SetLockTarget(TargetableObject target){
		for(int i = 0;i<Teams.Count;i++){
			Teams[i].SetLockTarget(target);
		}
	}

	public int Count{
		get{
			
			int count = 0;
			for(int i = 0;i<Teams.Count;i++){
				count += Teams[i].Count;
			}
			return count;
		}
	}

	public List<AllyTeam>.Enumerator GetEnumerator(){
		return Teams.GetEnumerator();
	}

	public List<Transform> Transfroms{
		get{
			List<Transform> ls = new List<Transform>();
			for(int t = 0;t<Teams.Count;t++){
				AllyTeam team = Teams[t];
				for(int i = 0;i<team.Transfroms.Count;i++){
					ls.Add(team.Transfroms[i]);
				}
			}
			return ls;
		}
	}

	// Use this for initialization
	void Start () {
		Teams.Clear();
		AllyTeam[] teams = GetComponentsInChildren<AllyTeam>();
		foreach(AllyTeam t in teams){
			Teams.Add(t);
		}
	}

	public void SetTargets(List<Transform> ls){
		for(int i = 0;i<Teams.Count;i++){
			Teams[i].SetTargets(ls);
		}
	}
	public void ClearTargets (){
		for(int i = 0;i<Teams.Count;i++){
			Teams[i].ClearTargets();
		}
	}
	
	/// <summary>
	/// Destroys every unit and moves each team back onto this object's position.
	/// </summary>
	public void Clear(){
		for(int i = 0;i<Teams.Count;i++){
			Teams[i].Clear();
			Teams[i].transform.position = transform.position;
		}
	}

	public void ResetPosition(){
		for(int i = 0;i<Teams.Count;i++){
			AllyTeam team = Teams[i];
			foreach(AllyUnit u in team.Units){
				// Puts every unit, dead or alive, at world (0, 2, 0).
				u.transform.position = Vector3.up * 2;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
