/// <summary>
/// Names a service request, for its error texts.
/// </summary>
internal enum ServiceCode
{
    LOAD_CPUBONUS,
    LOAD_TIER_DATA,
    LOAD_TOTAL_RP_EARNED,
    LOAD_BALANCING,
    LOAD_UNLOCKED_CUBES,
    LEADERBOARD_ADD_LAST_BATTLE_SCORE,
    LOAD_GARAGE_DATA,
    OBOSOLETE_CUBES,
    REPAIR_DAMAGED_CUBES
}
