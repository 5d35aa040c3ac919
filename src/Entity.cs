using UnityEngine;

/// <summary>
/// Anything in the world with a position and a box.
/// </summary>
public class Entity : MonoBehaviour
{
    public enum CollideLayer
    {
        Player
    }

    public AABB aabb = new AABB();

    public Vector3 pos
    {
        get { return transform.position; }
    }
}
