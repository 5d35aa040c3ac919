/*
 * Serializable set of per-update inputs for behaviour logic: the entity, the player, the time
 * step, attack settings and state flags.
 */
using System;
using UnityEngine;

[Serializable]
public class BevInputData
{
    public EntityLiving entity;
    public EntityPlayer entityPlayer;
    public float deltaTime;
    public bool isHited;
    public Vector2 moveToTargetRange;
    public float attackRadius;
    public EntityAttackType attackType;
    public bool isPanic;
    public string curState;

    /// <summary>
    /// Only the attack type and the hit and panic flags are cleared; the other fields keep their
    /// values.
    /// </summary>
    public void Reset()
    {
        this.attackType = EntityAttackType.None;
        this.isHited = false;
        this.isPanic = false;
    }
}
