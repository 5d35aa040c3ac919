/// <summary>
/// The player: a living entity with a skill level; its box is Height tall.
/// </summary>
public class EntityPlayer : EntityLiving
{
    public SkillManager skillManager = new SkillManager();
}
