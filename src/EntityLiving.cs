using UnityEngine;

/// <summary>
/// A creature the behaviour nodes drive: they set its velocity, turn it and play its animations.
/// </summary>
public class EntityLiving : Entity
{
    private const float AWAY_DISTANCE = 64f;
    private const int EDGE_DISTANCE = 8;
    private const float GRAVITY = 20f;
    // Keeps a box that only touches a block's face from counting as inside that block.
    private const float SKIN = 0.001f;

    public Vector3 velocity;
    public float moveSpeed = 2f;
    public float rotateSpeed = 5f;
    public int hatred;
    public bool isTamed;
    public float rage;
    public float maxRage = 100f;
    public float damage = 1f;
    public float health = 20f;
    public AudioClip attackAudio;
    public EntityAnimationController animationController = new EntityAnimationController();
    public BuffController buffController = new BuffController();

    /// <summary>
    /// Each frame gravity pulls velocity.y down and the creature moves by its velocity one axis at a
    /// time. An axis whose move would take the box into a solid block stays, and its velocity goes
    /// to 0; a fall stops on the top of the block below.
    /// </summary>
    void Update()
    {
        float deltaTime = Time.deltaTime;
        velocity.y -= GRAVITY * deltaTime;
        float dy = velocity.y * deltaTime;
        if (!Move(new Vector3(0, dy, 0)))
        {
            if (dy < 0)
            {
                Move(new Vector3(0, Mathf.FloorToInt(pos.y + dy) + 1 - pos.y, 0));
            }
            velocity.y = 0;
        }
        if (!Move(new Vector3(velocity.x * deltaTime, 0, 0)))
        {
            velocity.x = 0;
        }
        if (!Move(new Vector3(0, 0, velocity.z * deltaTime)))
        {
            velocity.z = 0;
        }
    }

    /// <summary>
    /// Moves by the step unless the box would enter a block that Block.IsObstacle calls solid;
    /// false when it stays where it was.
    /// </summary>
    private bool Move(Vector3 step)
    {
        Vector3 from = pos;
        transform.position = from + step;
        UpdateAABB();
        Map map = MonoInstance<World>.instance.map;
        for (int x = Mathf.FloorToInt(aabb.MinX + SKIN); x <= Mathf.FloorToInt(aabb.MaxX - SKIN); x++)
        {
            for (int y = Mathf.FloorToInt(aabb.MinY + SKIN); y <= Mathf.FloorToInt(aabb.MaxY - SKIN); y++)
            {
                for (int z = Mathf.FloorToInt(aabb.MinZ + SKIN); z <= Mathf.FloorToInt(aabb.MaxZ - SKIN); z++)
                {
                    if (Block.IsObstacle(map.GetBlockType(x, y, z)))
                    {
                        transform.position = from;
                        UpdateAABB();
                        return false;
                    }
                }
            }
        }
        return true;
    }

    public bool IsDead
    {
        get { return health <= 0; }
    }

    public void Hurt(float damage)
    {
        health -= damage;
    }

    public bool IsAwayFromPlayer()
    {
        return Vector3.Distance(pos, MonoInstance<World>.instance.player.pos) > AWAY_DISTANCE;
    }

    /// <summary>
    /// True when the map has no chunk EDGE_DISTANCE blocks away in one of the four directions.
    /// </summary>
    public bool IsNearMapEdge()
    {
        Map map = MonoInstance<World>.instance.map;
        int x = Mathf.FloorToInt(pos.x);
        int z = Mathf.FloorToInt(pos.z);
        return map.GetChunk((x - EDGE_DISTANCE) >> 4, z >> 4) == null || map.GetChunk((x + EDGE_DISTANCE) >> 4, z >> 4) == null
            || map.GetChunk(x >> 4, (z - EDGE_DISTANCE) >> 4) == null || map.GetChunk(x >> 4, (z + EDGE_DISTANCE) >> 4) == null;
    }

    /// <summary>
    /// Takes the entity out of play.
    /// </summary>
    public void Recycle(bool isKilled)
    {
        velocity = Vector3.zero;
        gameObject.SetActive(false);
    }
}
