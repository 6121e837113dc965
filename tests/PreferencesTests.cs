/*
 * Checks that starting a game writes every default preference into PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class PreferencesTests
{
    [Fact]
    public void StartWritesEveryDefaultPreference()
    {
        new TestGame();

        foreach (string key in PreferenceDefaults.values.Keys)
            Assert.Equal(PreferenceDefaults.values[key], PlayerPrefs.GetString(key, null));
    }
}
