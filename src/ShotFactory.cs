using UnityEngine;

/// <summary>
/// The clock that shots are stamped with, and the levels in the scene.
/// </summary>
internal static class ShotFactory
{
    public static float GetCurrentTime()
    {
        return Time.time;
    }

    /// <summary>The levels in the scene.</summary>
    public static LevelEntry[] GetLevels()
    {
        return Object.FindObjectsOfType<LevelEntry>();
    }
}
