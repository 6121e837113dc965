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

    /// <summary>Logs a garage slot bought at the given price.</summary>
    public static void OnGarageSlotPurchase(uint price)
    {
        Debug.Log("Analytics: garage slot bought for " + price);
    }

    /// <summary>Logs a premium offer bought.</summary>
    public static void OnPurchase(uint itemIndex, uint price)
    {
        Debug.Log("Analytics: premium item " + itemIndex + " bought for " + price);
    }

    public static void OnPremiumTimeActive()
    {
        Debug.Log("Analytics: premium time active");
    }

    public static void LevelComplete(int level)
    {
        Debug.Log("Analytics: level " + level + " reached");
    }
}
