/*
 * Holds per-level combat stats for a skill node in parallel arrays indexed by the inherited level,
 * and rebuilds its extra description whenever a level-up succeeds.
 */
using UnityEngine;
using System.Text;

public class NodeCombat : SkillNode{
	public float[] coolTime;
	public int[] magicCost;
	public float[] speed;
	
	protected StringBuilder extraDescription;
		
	
	public NodeCombat(){
		level = 0;
		
		extraDescription = new StringBuilder();
	}
	
	public void SetNode(string name, string description, float[] addition,int[] resetMoney,float[] coolTime,int[] magicCost,float[] speed,int[] levelLimited){
		SetNode(name,description,addition,resetMoney,levelLimited);
		this.coolTime = coolTime;
		this.magicCost = magicCost;
		this.speed = speed;
	}
	
	public float GetDamage(){
		return addition[level];
	}
	
	public float GetNextDamage(){
		// At or past max level the next value repeats the current one, so callers show no change,
		// and the arrays need at least maxLevel+1 entries.
		if(level >= maxLevel)
			return addition[level];
		return addition[level+1];
	}
	
	public float GetSpeed(){
		return speed[level];
	}
	
	public int GetMagicCost(){
		return magicCost[level];
	}
	
	public int GetNextMagicCost(){
		if(level >= maxLevel)
			return magicCost[level];
		return magicCost[level+1];
	}
	
	public float GetCoolTime(){
		return coolTime[level];
	}
	
	public float GetGainAddition(){
		return addition[level];
	}
	
	/// <summary>
	/// Reads the speed array, giving the same value GetSpeed returns.
	/// </summary>
	public float GetDuration(){
		return speed[level];
	}
	
	public override bool LevelUp(){
		// The description is refreshed only when the base level-up succeeds.
		if(base.LevelUp()){
			ChangeExtraDescription();
			return true;
		}
		else 
			return false;
	}
	
	public virtual void ChangeExtraDescription(){
	}
	
	public string GetExtraDescription(){
		return extraDescription.ToString();
	}
	
	#region Override Method------
	protected override void FlurryRecord(){
		Platform.FlurryCombatLevelUp(name, level);
	}
	#endregion --------------------
	
	
}
