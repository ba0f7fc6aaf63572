/*
 * Keeps two static registries of prioritized listener lists, one global and one per dispatcher,
 * and routes the public add, remove and dispatch calls to shared private helpers that work on
 * whichever key-to-list table applies. Add keeps each list ordered by descending priority. Remove
 * drops emptied lists and, for dispatchers, emptied tables. Dispatch wraps the parameters in one
 * event object and passes it to each listener in turn. Registrations stay until they are removed.
 */
using System;
using System.Collections.Generic;

namespace jaldatec.events
{
    /// <summary>
    /// String-keyed events, either global or sent by one IEventDispatcherInterface. Each listener
    /// is recorded with its owner, so an owner can remove its listeners of a key without holding
    /// the handler. Listeners with a higher priority run first; equal priorities run in the order
    /// they were added.
    /// </summary>
    public static class EventExtension
    {
        /// <summary>
        /// One registration: the handler receives the event, the owner identifies it for removal,
        /// and the priority fixes its place in the list.
        /// </summary>
        private class Listener
        {
            public object owner;
            public Action<IEventObject> handler;
            public int priority;
        }

        /// <summary>
        /// One instance per dispatch, so all handlers see the same object and the same parameter
        /// array.
        /// </summary>
        private class EventObject : IEventObject
        {
            private readonly object[] m_params;

            public EventObject(object[] p_params)
            {
                m_params = p_params;
            }

            public object[] Params
            {
                get { return m_params; }
            }
        }

        /// <summary>
        /// Event key mapped to its listeners, sorted by descending priority.
        /// </summary>
        private static readonly Dictionary<string, List<Listener>> m_globalListeners = new Dictionary<string, List<Listener>>();

        /// <summary>
        /// A dispatcher gets a table with its first listener and loses it once RemoveEventListener
        /// empties that table.
        /// </summary>
        private static readonly Dictionary<IEventDispatcherInterface, Dictionary<string, List<Listener>>> m_dispatcherListeners = new Dictionary<IEventDispatcherInterface, Dictionary<string, List<Listener>>>();

        public static void AddGlobalEventListener(object p_owner, string p_key, Action<IEventObject> p_handler, int p_priority)
        {
            Add(m_globalListeners, p_owner, p_key, p_handler, p_priority);
        }

        /// <summary>
        /// A null handler removes every handler the owner has on the key.
        /// </summary>
        public static void RemoveGlobalEventListener(object p_owner, string p_key, Action<IEventObject> p_handler)
        {
            Remove(m_globalListeners, p_owner, p_key, p_handler);
        }

        public static void DispatchGlobalEvent(object p_sender, string p_key, object[] p_params = null)
        {
            Dispatch(m_globalListeners, p_key, p_params);
        }

        public static void AddEventListener(object p_owner, string p_key, IEventDispatcherInterface p_dispatcher, Action<IEventObject> p_handler, int p_priority)
        {
            Dictionary<string, List<Listener>> table;
            if (!m_dispatcherListeners.TryGetValue(p_dispatcher, out table))
            {
                table = new Dictionary<string, List<Listener>>();
                m_dispatcherListeners.Add(p_dispatcher, table);
            }
            Add(table, p_owner, p_key, p_handler, p_priority);
        }

        /// <summary>
        /// A null handler removes every handler the owner has on the dispatcher's key.
        /// </summary>
        public static void RemoveEventListener(object p_owner, string p_key, IEventDispatcherInterface p_dispatcher, Action<IEventObject> p_handler)
        {
            Dictionary<string, List<Listener>> table;
            if (m_dispatcherListeners.TryGetValue(p_dispatcher, out table))
            {
                Remove(table, p_owner, p_key, p_handler);
                // Dropping the empty table keeps the dictionary from holding the dispatcher after
                // its last listener is gone.
                if (table.Count == 0)
                {
                    m_dispatcherListeners.Remove(p_dispatcher);
                }
            }
        }

        public static void DispatchEvent(IEventDispatcherInterface p_dispatcher, string p_key, object[] p_params = null)
        {
            Dictionary<string, List<Listener>> table;
            // With no table for this dispatcher, nothing runs.
            if (m_dispatcherListeners.TryGetValue(p_dispatcher, out table))
            {
                Dispatch(table, p_key, p_params);
            }
        }

        private static void Add(Dictionary<string, List<Listener>> p_table, object p_owner, string p_key, Action<IEventObject> p_handler, int p_priority)
        {
            List<Listener> list;
            if (!p_table.TryGetValue(p_key, out list))
            {
                list = new List<Listener>();
                p_table.Add(p_key, list);
            }
            // Scans back from the end past lower priorities. With priorities [5, 3, 3, 1] and a
            // new 3, index starts at 4, steps past the 1 and stops at 3, giving [5, 3, 3, 3, 1],
            // so equal priorities keep their insertion order.
            int index = list.Count;
            while (index > 0 && list[index - 1].priority < p_priority)
            {
                index--;
            }
            list.Insert(index, new Listener { owner = p_owner, handler = p_handler, priority = p_priority });
        }

        private static void Remove(Dictionary<string, List<Listener>> p_table, object p_owner, string p_key, Action<IEventObject> p_handler)
        {
            List<Listener> list;
            if (!p_table.TryGetValue(p_key, out list))
            {
                return;
            }
            // Owners are matched with Equals and handlers with delegate equality. Every matching
            // entry goes, so a handler added twice is removed in one call.
            list.RemoveAll(l => Equals(l.owner, p_owner) && (p_handler == null || l.handler == p_handler));
            if (list.Count == 0)
            {
                // Removing the key lets Dispatch return early for it.
                p_table.Remove(p_key);
            }
        }

        /// <summary>
        /// Runs a copy of the list, so a listener may add or remove listeners while it runs.
        /// </summary>
        private static void Dispatch(Dictionary<string, List<Listener>> p_table, string p_key, object[] p_params)
        {
            List<Listener> list;
            // A null key returns before TryGetValue, which would throw on null.
            if (p_key == null || !p_table.TryGetValue(p_key, out list))
            {
                return;
            }
            IEventObject evt = new EventObject(p_params);
            Listener[] listeners = list.ToArray();
            for (int i = 0; i < listeners.Length; i++)
            {
                // A handler that throws stops the remaining listeners, and the exception reaches
                // the dispatching caller.
                listeners[i].handler(evt);
            }
        }
    }
}
