/// <summary>
/// The tier of the player's current robot, once its tier file is loaded.
/// </summary>
internal interface IRobotTier
{
    uint currentTier { get; }

    bool CurrentTierLoaded();
}
