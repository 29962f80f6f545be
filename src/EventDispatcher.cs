/*
 * Keeps one combined delegate per event id; dispatching calls each listener added for that id with
 * the id and payload.
 */
using System;
using System.Collections.Generic;

namespace EventManager
{
    public class EventDispatcher : SingletonTemplate<EventDispatcher>
    {
        private Dictionary<int, Action<int, object>> listeners = new Dictionary<int, Action<int, object>>();

        public void AddListener(int eventId, Action<int, object> listener)
        {
            Action<int, object> current;
            listeners.TryGetValue(eventId, out current);
            // An absent id gives null, and null plus listener is just listener; adding the same
            // listener twice makes it run twice.
            listeners[eventId] = current + listener;
        }

        public void RemoveListener(int eventId, Action<int, object> listener)
        {
            Action<int, object> current;
            if (listeners.TryGetValue(eventId, out current))
            {
                // Removing the last listener leaves a null entry, which dispatch skips.
                listeners[eventId] = current - listener;
            }
        }

        public void DispatchEvent(int eventId, object para)
        {
            Action<int, object> current;
            if (listeners.TryGetValue(eventId, out current) && current != null)
            {
                current(eventId, para);
            }
        }
    }
}
