using UnityEngine;

/// <summary>
/// A shot in flight: it travels at its velocity, carrying its damage, the layer it hits and where
/// its owner stood.
/// </summary>
public class Projectile : MonoBehaviour
{
    public ProjectileType type;
    public Vector3 velocity;
    public float damage;
    public Entity.CollideLayer collideLayer;
    public Vector3 ownerPos;
    public int level;

    void Update()
    {
        transform.position = transform.position + velocity * Time.deltaTime;
    }
}
