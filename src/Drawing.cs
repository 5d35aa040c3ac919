/// <summary>
/// A drawing the player can unlock; its state is saved by GlobalDataFile.
/// </summary>
public class Drawing
{
    public bool isUnlocked;

    public void SetUnlockState(bool isUnlocked)
    {
        this.isUnlocked = isUnlocked;
    }
}
