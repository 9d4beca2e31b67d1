/*
 * Enums for enemy kinds, boss states, level outcomes and level kinds.
 */
using UnityEngine;
using System;

//*** Enums related to Enemy AI and States
#region AI
public enum EnemyTypes
{
    /// <summary>
    /// Values are grouped by tens: melee from 0, ranged from 10, shield from 20, boss at 30.
    /// </summary>
    PatrolMelee = 0,
    PatrolMeleeStrafer = 1,
    StaticMelee = 2, 

    PatrolRanged = 10,
    PatrolRangedStrafer = 11,
    StaticRanged = 12,

    ShieldEnemy_Melee = 20,
    ShieldEnemy_Ranged = 21,

    Boss = 30
}

public enum BossStates
{
    Idle = 0,
    StandardAttack = 1,
    Pattern1 = 2,
    Pattern2 = 3,
    Movement = 4,

    /// <summary>
    /// Equals the number of states listed before it.
    /// </summary>
    Total = 5,
    Dead
}
#endregion

#region Level/Mission
public enum LevelStates
{
    Playing = 0,
    Win = 1,
    Lose = 2
    
}

public enum LevelTypes
{
    Action = 0,
    Stealth = 1,
    Treasure = 2,
    Tutorial = 3
}
#endregion
