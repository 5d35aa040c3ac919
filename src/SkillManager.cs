/// <summary>
/// The player's skills; Level is the skill level that skill and shop rules ask for.
/// </summary>
public class SkillManager
{
    public int Level;
}
