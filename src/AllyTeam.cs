/*
 * Gives a squad of units one shared HP pool and kills units as that pool falls below each unit's
 * share of it. CreateUnit spawns the units and resets HP from the class data. Update regenerates
 * HP, OnHit and Cure change it, and GetLifeCount turns HP into how many units should still be
 * alive. Start publishes the team in static lookups so other code can reach it by name or by type.
 * DisplayDamage reschedules itself to show damage in batches.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllyTeam : MonoBehaviour {


	public Vector3 position;

	public float HP;
	public float BuffDamageReduction;
	public float BuffHpRecovery;

	/// <summary>
	/// Keyed by GameObject name in Start, so two teams with the same name leave only the later one
	/// here.
	/// </summary>
	public static Dictionary<string, AllyTeam> Teams = new Dictionary<string, AllyTeam>();

	float DamageReduction;

	/// <summary>
	/// Write-only; pushes the scale to each unit, and units created later do not get it.
	/// </summary>
	public float DamageScale{
		set{
			for(int i = 0;i<Units.Count;i++){
				Units[i].DamageScale = value;
			}
		}
	}

	public AllyTeamType type;

	/// <summary>
	/// Filled in Start by type. A second team of the same type replaces the first.
	/// </summary>
	static AllyTeam _Hero;
	static AllyTeam _Front;
	static AllyTeam _Center;
	static AllyTeam _Back;

	public static AllyTeam Hero{
		get{return _Hero;}
	}
	public static AllyTeam Front{
		get{return _Front;}
	}
	public static AllyTeam Center{
		get{return _Center;}
	}
	public static AllyTeam Back{
		get{return _Back;}
	}

	protected bool DmgDisplayYeild{
		get{return GameSetting.IsYeildDamage;}
	}

	/// <summary>
	/// True for an empty team as well, which Update relies on to skip regeneration.
	/// </summary>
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

	


	public int Count{
		get{
			int count = 0;
			for(int i = 0;i<Units.Count;i++){
				if(!Units[i].isDead){
					count ++;
				}
			}
			return count;
		}
	}

	/// <summary>
	/// Average world position of the living units, or zero when none are alive, so callers get a
	/// point without a null check.
	/// </summary>
	public Vector3 Focus{
		get{
			Vector3 position = Vector3.zero;
			int count = 0;
			for(int i = 0;i<Units.Count;i++){
				AllyUnit u = Units[i];
				if(u.isDead){
					continue;
				}
				position += u.transform.position;
				count ++;
			}
			if(count <= 0){
				return Vector3.zero;
			}
			return position / count;
		}
	}

	public List<AllyUnit>.Enumerator GetEnumerator(){
		return Units.GetEnumerator();
	}

	/// <summary>
	/// A hero team always holds exactly one unit, and that unit becomes the static AllyUnit.Hero.
	/// </summary>
	public void SetHero(Data_Class data){
		CreateUnit(data,1);
		AllyUnit.Hero = Units[0];
	}
	public void SetLockTarget(TargetableObject target){
		for(int i = 0;i<Units.Count;i++){
			Units[i].SetLockTarget(target);
		}
	}
	/// <summary>
	/// Normal teams are built with three units, so each unit owns a third of maxHP.
	/// </summary>
	public void SetTeam(Data_Class data){
		CreateUnit(data,3);
	}
	public List<AllyUnit> Units = new List<AllyUnit>();

	public float Spacing = 1f;
	/// <summary>
	/// Destroys the unit GameObjects as well as emptying the list, so references kept elsewhere
	/// become destroyed objects.
	/// </summary>
	public void Clear(){
		for(int i = 0;i<Units.Count;i++){
			Destroy(Units[i].gameObject);
		}
		Units.Clear();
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

	/// <summary>
	/// Only a starting value. CreateUnit replaces it with the class HP.
	/// </summary>
	public float maxHP = 50;

	// Use this for initialization
	void Start () {
		// Start registers the team. Allys.LoadTeam needs these static slots set before it runs.
		HP = maxHP;
		Teams[name] = this;
		switch(type){
			case AllyTeamType.Hero:
				_Hero = this;
				break;
			case AllyTeamType.Front:
				_Front = this;
				break;
			case AllyTeamType.Center:
				_Center = this;
				break;
			case AllyTeamType.Back:
				_Back = this;
				break;
		}
	}
	public void SetTargets(List<Transform> ls){
		for(int i = 0;i<Units.Count;i++){
			if(Units[i].isDead){
				continue;
			}
			Units[i].SetTargets(ls);
		}
	}
	


	public void ClearTargets(){
		for(int i = 0;i<Units.Count;i++){
			Units[i].ClearTargets();
		}
	}

	/// <summary>
	/// Healing is capped at the ceiling of the current life tier, so it cannot revive a dead unit.
	/// Example: maxHP 90 with 3 units and HP 40 gives lifeCount 2, so HP can rise to at most 60.
	/// </summary>
	public void Cure(HitInfo hit){
		int lifeCount = GetLifeCount(HP); 
		float dmg = hit.damage.GetDamage() + maxHP * hit.Percentage;
		HP = Mathf.Min(maxHP / Units.Count * (lifeCount),HP + dmg);
	}

	void Update () {
		
		// Guards against dividing by a unit count of zero below.
		if(Units.Count <= 0){
			return;
		}
		if(isAllDead){
			return;
		}
		int lifeCount = GetLifeCount(HP); 

		// Regeneration is a fraction of maxHP per second. With maxHP 90 and a scale of 0.02, that
		// is 1.8 HP per second, still capped at the current tier as in Cure.
		float scale = BuffHpRecovery + PlayerValue.HPr;
		HP = Mathf.Min(maxHP / Units.Count * (lifeCount),HP + maxHP * scale * Time.deltaTime);

	}


	float YeildDamage;

	/// <summary>
	/// Reductions apply one after the other and are each capped at 99.9%. Example: 100 damage with
	/// Def 0.5 and a 0.2 buff gives 50, then 40.
	/// </summary>
	public void OnHit(AllyUnit unit,HitInfo hit){
		float dmg = hit.damage.GetDamage();
		dmg -= dmg * Mathf.Min(DamageReduction,0.999f);
		dmg -= dmg * Mathf.Min(BuffDamageReduction,0.999f);

		YeildDamage += dmg;

		// Counts how many HP thresholds this hit crosses. With maxHP 90, 3 units and HP 45, a hit
		// of 50 takes HP to -5, which is lives 2 minus lives 0, so 2 units die.
		int addLife = GetLifeCount(HP) - GetLifeCount(HP - dmg);
		HP -= dmg;
		if(addLife > 0){
			// The unit that was struck dies first. Die marks it dead, so LifeList below no longer
			// contains it and the extra deaths fall on other living units in list order.
			unit.Die(hit);

			addLife --;
			if(addLife > 0){
				List<AllyUnit> lifeList = LifeList;
				for(int i = 0;i<addLife;i++){
					lifeList[i].Die(hit);
				}
			}
		}


	}

	/// <summary>
	/// Returns the smallest i where hp is at most i times one unit's share, which is HP rounded up
	/// to whole lives. With a share of 30: hp 45 gives 2, hp 30 gives 1, and hp 0 or less gives 0.
	/// </summary>
	int GetLifeCount(float hp){
		float hpUnit = maxHP / Units.Count;
		for(int i = 0;i<=Units.Count;i++){
			if(hp <= hpUnit * i){
				return i;
			}
		}
		return Units.Count;
	}
	/// <summary>
	/// Rebuilds the team from scratch. All units spawn at the team's position as children of the
	/// team, and AllyUnit.Team depends on that parenting.
	/// </summary>
	void CreateUnit(Data_Class data,int count){
		Clear();
		for(int i = 0;i<count;i++){
			AllyUnit u = data.GetUnit();
			u.name = data.BaseType.name + i;
			u.transform.SetParent(transform);
			u.transform.position = transform.position;
			Units.Add(u);
		}
		SetClassValue(data);
		DisplayDamage();
	}

	void SetClassValue(Data_Class data){

		// HP is refilled to the new maximum, so rebuilding a team also fully heals it.
		HP = maxHP = data.HP;
		DamageReduction = data.Def;
		
		for(int i = 0;i<Units.Count;i++){
			AllyUnit u = Units[i];
			// Each unit gets its own clone of the attack, so changing one unit's damage does not
			// change the others.
			u.damege = data.GetAtk().Clone();
			u.HitPerSecond = data.GetHps();
			u.MoveSpeed = data.GetMov();
		}
	}

	List<AllyUnit> LifeList{
		get{
			List<AllyUnit> ls = new List<AllyUnit>();
			for(int i = 0;i<Units.Count;i++){
				if(!Units[i].isDead){
					ls.Add(Units[i]);
				}
			}
			return ls;
		}
	}

	/// <summary>
	/// Damage from OnHit piles up in YeildDamage and is shown as one red number at the team's
	/// Focus. The method then schedules itself again every 0.4 seconds until the whole team is
	/// dead.
	/// </summary>
	public void DisplayDamage(){
		if(!DmgDisplayYeild){
			return;
		}
		// Drops any pending call first, so calling it again from CreateUnit cannot leave two loops
		// running.
		CancelInvoke("DisplayDamage");
		if(YeildDamage > 0){

			TargetableObject.DisplayDamage(YeildDamage,Focus,Color.red);
			YeildDamage = 0;
		}
		if(!isAllDead){
			Invoke("DisplayDamage",0.4f);
		}
		
		
		
	}
}
