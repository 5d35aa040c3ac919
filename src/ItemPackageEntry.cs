/// <summary>
/// One slot of an item package; a negative id is an empty slot.
/// </summary>
public class ItemPackageEntry
{
    public int id = -1;
    public int count;
    public int durability;
    public int maxDurability;
}
