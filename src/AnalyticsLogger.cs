using UnityEngine;

/// <summary>
/// Logs the player's activity for analytics.
/// </summary>
internal static class AnalyticsLogger
{
    /// <summary>The time the player was last reported active, or -1.</summary>
    public static float lastPlayerActiveTime { get; private set; } = -1f;

    public static void LogPlayerActive()
    {
        lastPlayerActiveTime = Time.time;
    }
}
