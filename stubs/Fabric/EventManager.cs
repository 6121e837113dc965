// Stand-in for the Fabric audio middleware's EventManager, not rebuilt: it keeps each posted event in a list
// and plays nothing.
using System.Collections.Generic;

namespace Fabric
{
    public sealed class EventManager
    {
        /// <summary>One event as it was posted.</summary>
        public sealed class PostedEvent
        {
            public string eventName;
            public EventAction action;
            public object parameter;
            public object source;
        }

        static readonly EventManager _instance = new EventManager();

        public static EventManager Instance { get { return _instance; } }

        /// <summary>Every event posted, oldest first.</summary>
        public readonly List<PostedEvent> posted = new List<PostedEvent>();

        public void PostEvent(string eventName)
        {
            PostEvent(eventName, EventAction.PlaySound, null, null);
        }

        public void PostEvent(string eventName, EventAction action)
        {
            PostEvent(eventName, action, null, null);
        }

        public void PostEvent(string eventName, EventAction action, object parameter, object source)
        {
            posted.Add(new PostedEvent { eventName = eventName, action = action, parameter = parameter, source = source });
        }
    }
}
