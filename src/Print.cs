using UnityEngine;

/// <summary>
/// The game's log, written through the engine's Debug.
/// </summary>
internal static class Print
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }
}
