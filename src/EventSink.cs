using System;
using System.Collections.Generic;

/// <summary>
/// Raises local events: each event sent goes with its data to the listeners of that event.
/// </summary>
internal sealed class EventSink
{
    readonly Dictionary<object, Action<object[]>> _listeners = new Dictionary<object, Action<object[]>>();

    public void AddListener<T>(T localEvent, Action<object[]> listener)
    {
        Action<object[]> listeners;
        _listeners.TryGetValue(localEvent, out listeners);
        _listeners[localEvent] = listeners + listener;
    }

    public void Send<T>(T localEvent, params object[] data)
    {
        Action<object[]> listeners;
        if (_listeners.TryGetValue(localEvent, out listeners))
            listeners(data);
    }
}
