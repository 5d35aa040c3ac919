using UnityEngine;

/// <summary>
/// A shot in flight: it travels at its velocity, carrying its damage, the layer it hits and where
/// its owner stood. A shot for the Player layer that comes inside the player's box hurts the player
/// by its damage; that hit, or a solid block, takes it out of play.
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
        Vector3 p = transform.position;
        World world = MonoInstance<World>.instance;
        if (collideLayer == Entity.CollideLayer.Player && world.player.aabb.Contains(p))
        {
            world.player.Hurt(damage);
            Remove();
        }
        else if (Block.IsObstacle(world.map.GetBlockType(Mathf.FloorToInt(p.x), Mathf.FloorToInt(p.y), Mathf.FloorToInt(p.z))))
        {
            Remove();
        }
    }

    void Remove()
    {
        MonoInstance<ProjectileFactory>.instance.projectiles.Remove(this);
        Destroy(gameObject);
    }
}
