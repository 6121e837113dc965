using UnityEngine;

/// <summary>
/// The clock that shots are stamped with.
/// </summary>
internal static class ShotFactory
{
    public static float GetCurrentTime()
    {
        return Time.time;
    }
}
