/*
 * Hands out AABB objects from a fixed ring of slots: each slot's object is created on first use
 * and rewritten on later uses, so a returned box changes once the pool wraps round to it.
 */
using UnityEngine;

public class AABBPool
{
    public AABBPool(int size)
    {
        this.maxSize = Mathf.Max(1, size);
        this.aabbArray = new AABB[this.maxSize];
    }

    public AABB GetAABB(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
    {
        // With size 2, the third call wraps to slot 0 and returns the first box, reset to new
        // bounds.
        if (this.nextPoolIndex >= this.maxSize)
        {
            this.nextPoolIndex = 0;
        }
        if (this.aabbArray[this.nextPoolIndex] == null)
        {
            this.aabbArray[this.nextPoolIndex] = AABB.NewAABB(minX, minY, minZ, maxX, maxY, maxZ);
        }
        else
        {
            this.aabbArray[this.nextPoolIndex].SetAABB(minX, minY, minZ, maxX, maxY, maxZ);
        }
        return this.aabbArray[this.nextPoolIndex++];
    }

    private int maxSize;

    private int nextPoolIndex;

    private AABB[] aabbArray;
}
