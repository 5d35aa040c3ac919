/// <summary>
/// The slots of a package of items, and the package's count of each item id.
/// </summary>
public class ItemPackage
{
    public int currentCapacity;
    public ItemPackageEntry[] itemEntrys;
    public int[] itemCounts = new int[1024];

    public ItemPackage(int capacity)
    {
        currentCapacity = capacity;
        itemEntrys = new ItemPackageEntry[capacity];
        for (int i = 0; i < capacity; i++)
        {
            itemEntrys[i] = new ItemPackageEntry();
        }
    }

    public ItemPackageEntry GetItemPackageEntry(int index)
    {
        return itemEntrys[index];
    }

    public void AddItemCount(int id, int count)
    {
        itemCounts[id] += count;
    }

    public void RemoveItemCount(int id, int count)
    {
        itemCounts[id] -= count;
    }
}
