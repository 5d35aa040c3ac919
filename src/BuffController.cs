/// <summary>
/// The buff an entity is under.
/// </summary>
[System.Serializable]
public class BuffController
{
    private BuffType buff = BuffType.None;

    public BuffType GetBuff()
    {
        return buff;
    }

    public void SetBuff(BuffType buff)
    {
        this.buff = buff;
    }
}
