/*
 * Subclass of BOSS_6_Manager whose only own member is an empty Start.
 */
using UnityEngine;

public class TailBoss6 : BOSS_6_Manager
{
    private void Start()
    {
    }
}
