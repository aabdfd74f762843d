/*
 * Declares the special movement kinds, with None as default, and QTypeData, which groups a base
 * health, a bullet damage and a health increase value.
 */
using UnityEngine;

public enum SpecialMove
{
    None,
    FlyRanDom,
    FlyFlipVerticle,
    FlySymmetric,
    FlyLeftRight,
    FlyUpDown,
    FlyAttackPlayer,
}
public struct QTypeData
{
    public int BaseHealth;
    public float BulletDamage;
    public float IncreaseHealth;
}
