/// <summary>
/// The game's debug console: writes through the engine's Debug.
/// </summary>
internal static class EdsConsole
{
    public static void Print(string text)
    {
        UnityEngine.Debug.Log(text);
    }
}
