/*
 * Two integer-backed enums in which each member numbers one above the previous, starting from
 * zero.
 */
using UnityEngine;

public enum States
{
    Idle = 0,
    Patrol1,
    Patrol2,
    Chase,
    Attack_Melee,
    Attack_Ranged,
    Stay_and_Shoot,
    Return_back,
    Follow_Path_to_Player,
    Shield_Self,
    Shoot_Chase_Player,
    Move_To_Last_Seen,
    Survey_Surroundings,
    Strafe_And_Shoot,
    Strafe_And_Melee,
    Melee_And_Return,
    Return_To_Strafe,
    /// <summary>
    /// Total equals 17, the count of states listed before it.
    /// </summary>
    Total,
    Not_Alerted
}

public enum TargetEnemies
{
    /// <summary>
    /// None is what an unassigned TargetEnemies holds, since its value is zero.
    /// </summary>
    None = 0,
    Melee,
    Ranged,
    Shield,
    Boss
}
