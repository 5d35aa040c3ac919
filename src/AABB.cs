using UnityEngine;

/// <summary>
/// An axis-aligned box given by its min and max corners.
/// </summary>
public class AABB
{
    public float MinX, MinY, MinZ;
    public float MaxX, MaxY, MaxZ;

    public static AABB NewAABB(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
    {
        AABB aabb = new AABB();
        aabb.SetAABB(minX, minY, minZ, maxX, maxY, maxZ);
        return aabb;
    }

    public void SetAABB(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
    {
        MinX = minX;
        MinY = minY;
        MinZ = minZ;
        MaxX = maxX;
        MaxY = maxY;
        MaxZ = maxZ;
    }

    public bool Contains(Vector3 point)
    {
        return point.x >= MinX && point.x <= MaxX && point.y >= MinY && point.y <= MaxY && point.z >= MinZ && point.z <= MaxZ;
    }

    public Vector3 center
    {
        get { return new Vector3((MinX + MaxX) * 0.5f, (MinY + MaxY) * 0.5f, (MinZ + MaxZ) * 0.5f); }
    }
}
