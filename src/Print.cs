using UnityEngine;

/// <summary>
/// The game's log, written through the engine's Debug.
/// </summary>
internal static class Print
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}
