using UnityEngine;

/// <summary>
/// A creature the behaviour nodes drive: they set its velocity, turn it and play its animations.
/// </summary>
public class EntityLiving : Entity
{
    private const float AWAY_DISTANCE = 64f;
    private const int EDGE_DISTANCE = 8;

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
