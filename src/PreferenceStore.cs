using UnityEngine;

/// <summary>
/// The player's preferences, kept in the engine's PlayerPrefs.
/// </summary>
internal sealed class PreferenceStore
{
    /// <summary>Stores value under key; an existing value is replaced only when overwrite is set.</summary>
    public void SetString(string key, string value, bool overwrite)
    {
        if (overwrite || !PlayerPrefs.HasKey(key))
            PlayerPrefs.SetString(key, value);
    }

    public string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }
}
