using UnityEngine;

/// <summary>
/// Anything in the world with a position and a box, Width across and Height tall.
/// </summary>
public class Entity : MonoBehaviour
{
    public enum CollideLayer
    {
        Player
    }

    public AABB aabb = new AABB();
    public float Width = 0.6f;
    public float Height = 1.8f;

    public Vector3 pos
    {
        get { return transform.position; }
    }

    /// <summary>
    /// Puts the box around the position: feet at pos.y, centred on x and z.
    /// </summary>
    public void UpdateAABB()
    {
        float half = Width / 2;
        aabb.SetAABB(pos.x - half, pos.y, pos.z - half, pos.x + half, pos.y + Height, pos.z + half);
    }
}
