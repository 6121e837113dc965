using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tells of a world switch: the tasks that run while switching, then the switch's end.
/// </summary>
internal interface IDispatchWorldSwitching
{
    List<IEnumerator> OnWorldIsSwitching { get; }
    event Action<bool> OnWorldJustSwitched;
}
