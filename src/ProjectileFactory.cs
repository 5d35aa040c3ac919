/*
 * Builds each shot as a new game object with a Projectile component and adds it to a shared list,
 * which Projectile.Remove takes it out of when the shot hits the player or a solid block, just
 * before its object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectileFactory : MonoInstance<ProjectileFactory>
{
    public List<Projectile> projectiles = new List<Projectile>();

    /// <summary>
    /// Spawns a projectile at the position, turned by rotation, that travels along moveRotation at
    /// the speed.
    /// </summary>
    public Projectile Create(ProjectileType type, Vector3 position, Quaternion rotation, Quaternion moveRotation, float speed,
        float damage, Entity.CollideLayer collideLayer, Vector3 ownerPos, int level)
    {
        GameObject go = new GameObject(type.ToString());
        go.transform.position = position;
        go.transform.rotation = rotation;
        Projectile projectile = go.AddComponent<Projectile>();
        projectile.type = type;
        // Rotates the forward axis by moveRotation and scales it by speed: an identity rotation
        // and speed 5 give (0, 0, 5), five units a second along +z.
        projectile.velocity = moveRotation * Vector3.forward * speed;
        projectile.damage = damage;
        projectile.collideLayer = collideLayer;
        projectile.ownerPos = ownerPos;
        projectile.level = level;
        projectiles.Add(projectile);
        return projectile;
    }
}
