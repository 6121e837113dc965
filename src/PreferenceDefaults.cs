using System.Collections.Generic;

/// <summary>
/// The preferences a new player starts with.
/// </summary>
internal static class PreferenceDefaults
{
    public const string UserName = "UserName";

    public static readonly Dictionary<string, string> values = new Dictionary<string, string>
    {
        { UserName, "Player" }
    };
}
