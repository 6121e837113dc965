using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Dispatches world switches: runs the switching tasks in turn, then tells that the world has switched.
/// </summary>
internal sealed class PlayerSetupService : IDispatchWorldSwitching
{
    /// <summary>The fade flag the switching tasks run with: the screen fades out.</summary>
    public const bool defaultFadeIn = false;

    readonly List<IEnumerator> _onWorldIsSwitching = new List<IEnumerator>();

    public List<IEnumerator> OnWorldIsSwitching { get { return _onWorldIsSwitching; } }

    public event Action<bool> OnWorldJustSwitched = delegate { };

    /// <summary>Starts a world switch; once its tasks are done, the world has switched and fades in.</summary>
    public void SwitchWorld()
    {
        TaskRunner.Instance.Run(Switch());
    }

    /// <summary>The player is set up in the new world: tells that the world has switched, so that it fades in.</summary>
    public void Initialize()
    {
        OnWorldJustSwitched(true);
    }

    IEnumerator Switch()
    {
        foreach (IEnumerator task in _onWorldIsSwitching.ToArray())
            yield return task;
        OnWorldJustSwitched(true);
    }
}
