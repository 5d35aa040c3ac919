/// <summary>
/// A skill with per-level values; level runs from 0 to maxLevel, the last index of addition.
/// </summary>
public class SkillNode {
	public string name;
	public string description;
	public float[] addition;
	public int[] resetMoney;
	/// <summary>
	/// The player's skill level each level asks for.
	/// </summary>
	public int[] levelLimited;
	public int level;
	public int maxLevel;
	
	public void SetNode(string name, string description, float[] addition, int[] resetMoney, int[] levelLimited){
		this.name = name;
		this.description = description;
		this.addition = addition;
		this.resetMoney = resetMoney;
		this.levelLimited = levelLimited;
		maxLevel = addition.Length - 1;
	}
	
	/// <summary>
	/// Raises the level while it is below maxLevel and the player's skill level reaches what the
	/// next level asks for.
	/// </summary>
	public virtual bool LevelUp(){
		if(level >= maxLevel || MonoInstance<World>.instance.player.skillManager.Level < levelLimited[level + 1])
			return false;
		level++;
		FlurryRecord();
		return true;
	}
	
	protected virtual void FlurryRecord(){
	}
}
