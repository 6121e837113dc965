/*
 * Writes every default preference into the injected PreferenceStore once the framework reports
 * that it has initialized.
 */
using Svelto.Context;
using Svelto.IoC;

internal sealed class PreferencesInitializer : Framework.ES.IComponent, IWaitForFrameworkInitialization
{
    private PreferenceStore preferenceStore;

    public PreferencesInitializer()
    {}

    [Inject] PreferenceStore PreferenceStore
    {
        get
        {
            return preferenceStore;
        }

        set
        {
            preferenceStore = value;
        }
    }

    public void OnFrameworkInitialized()
    {
        foreach (string key in PreferenceDefaults.values.Keys)
        {
            // Each entry of PreferenceDefaults.values is written under its own key with false as
            // the third argument. The store must be injected before OnFrameworkInitialized runs.
            PreferenceStore.SetString(key, PreferenceDefaults.values[key], false);
        }
    }
}
