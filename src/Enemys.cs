using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Creates and holds the enemy teams of the current stage.
/// </summary>
public class Enemys : MonoBehaviour {

	static Enemys Main;

	public List<EnemyTeam> Teams = new List<EnemyTeam>();

	/// <summary>
	/// The living boss of the stage, or null.
	/// </summary>
	public static EnemyBoss Boss{
		get{
			for(int i = 0;i<Main.Teams.Count;i++){
				foreach(EnemyUnit u in Main.Teams[i].EnemyUnits){
					EnemyBoss boss = u as EnemyBoss;
					if(boss != null && !boss.isDead){
						return boss;
					}
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Living enemies in every team, sleeping teams included.
	/// </summary>
	public static int Count{
		get{
			int count = 0;
			for(int i = 0;i<Main.Teams.Count;i++){
				foreach(EnemyUnit u in Main.Teams[i].EnemyUnits){
					if(!u.isDead){
						count ++;
					}
				}
			}
			return count;
		}
	}

	/// <summary>
	/// A new list of the living enemies in the awake teams.
	/// </summary>
	public static List<TargetableObject> Units{
		get{
			List<TargetableObject> list = new List<TargetableObject>();
			for(int i = 0;i<Main.Teams.Count;i++){
				EnemyTeam t = Main.Teams[i];
				if(!t.gameObject.activeInHierarchy){
					continue;
				}
				foreach(EnemyUnit u in t.EnemyUnits){
					if(!u.isDead){
						list.Add(u);
					}
				}
			}
			return list;
		}
	}

	/// <summary>
	/// Every living enemy dies (and drops its loot), sleeping teams included.
	/// </summary>
	public static void KillAll(){
		for(int i = 0;i<Main.Teams.Count;i++){
			foreach(EnemyUnit u in Main.Teams[i].EnemyUnits){
				if(!u.isDead){
					u.Die(new HitInfo(u,u));
				}
			}
		}
	}

	void Start () {
		Main = this;
	}

	/// <summary>
	/// Spreads the stage's teams evenly from one screen in to half a screen before the end, and
	/// puts the boss, in a team of its own, half a screen before the end, where the camera stops.
	/// Team roots stand on the ground (y 2); their children keep their local offsets.
	/// </summary>
	public void Create(Data_Stage stage){
		float screenWidth = ViewInfo.ScreenWorldSize.x;
		float end = stage.Length - screenWidth / 2;
		float start = Mathf.Min(screenWidth, end);
		float sp = (end - start) / stage.EnemyTeams.Count;
		for(int i = 0;i<stage.EnemyTeams.Count;i++){
			Create(stage.EnemyTeams[i], new Vector3(start + sp * i, 2, 0));
		}

		if(stage.Boss != null){
			GameObject go = new GameObject("Boss");
			go.SetActive(false);
			EnemyTeam team = go.AddComponent<EnemyTeam>();
			EnemyBoss boss = Instantiate(stage.Boss);
			boss.transform.SetParent(go.transform, false);
			Add(team, new Vector3(end, 2, 0));
		}
	}

	/// <summary>
	/// Adds a copy of a team prefab at the given position; it sleeps until Game wakes it.
	/// </summary>
	public EnemyTeam Create(EnemyTeam prefab, Vector3 position){
		EnemyTeam team = Instantiate(prefab);
		Add(team, position);
		return team;
	}

	void Add(EnemyTeam team, Vector3 position){
		team.gameObject.SetActive(false);
		team.transform.SetParent(transform);
		team.transform.position = position;
		Teams.Add(team);
	}

	public void Clear(){
		for(int i = 0;i<Teams.Count;i++){
			Destroy(Teams[i].gameObject);
		}
		Teams.Clear();
	}
}
