using UnityEngine;

/// <summary>
/// Calls a team of enemies into the stage at this object's position.
/// </summary>
public class SummonEnemys : MonoBehaviour {

	public EnemyTeam Team;

	/// <summary>
	/// The new team sleeps like the others until Game wakes it, within a second since it is on
	/// screen.
	/// </summary>
	public void Summon(){
		Game.main.EnemySys.Create(Team, transform.position);
	}
}
