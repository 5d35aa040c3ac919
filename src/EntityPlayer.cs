/// <summary>
/// The player: a living entity with a height and a skill level.
/// </summary>
public class EntityPlayer : EntityLiving
{
    public float Height = 1.8f;
    public SkillManager skillManager = new SkillManager();
}
