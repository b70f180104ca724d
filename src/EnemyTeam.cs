using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A group of enemies that fights as one; its units are the EnemyUnits among its children. It
/// sleeps (inactive) until Game wakes it near the camera.
/// </summary>
public class EnemyTeam : MonoBehaviour {

	List<TargetableObject> units;
	List<EnemyUnit> enemyUnits;

	/// <summary>
	/// Read from the children on first use, inactive ones included, since the team starts
	/// inactive. Dead units stay in the list.
	/// </summary>
	public List<TargetableObject> Units{
		get{
			if(units == null){
				units = new List<TargetableObject>(GetComponentsInChildren<TargetableObject>(true));
			}
			return units;
		}
	}

	public List<EnemyUnit> EnemyUnits{
		get{
			if(enemyUnits == null){
				enemyUnits = new List<EnemyUnit>(GetComponentsInChildren<EnemyUnit>(true));
			}
			return enemyUnits;
		}
	}

	public Vector3 position{
		get{return transform.position;}
	}

	public bool isAllDead{
		get{
			for(int i = 0;i<Units.Count;i++){
				if(!Units[i].isDead){
					return false;
				}
			}
			return true;
		}
	}

	public List<Transform> Transfroms{
		get{
			List<Transform> ls = new List<Transform>();
			for(int i = 0;i<Units.Count;i++){
				ls.Add(Units[i].transform);
			}
			return ls;
		}
	}

	public void SetTargets(List<Transform> ls){
		for(int i = 0;i<EnemyUnits.Count;i++){
			if(EnemyUnits[i].isDead){
				continue;
			}
			EnemyUnits[i].SetTargets(ls);
		}
	}
}
