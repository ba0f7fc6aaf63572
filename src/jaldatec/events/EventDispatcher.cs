/*
 * Maps each enum event type to one multicast delegate and invokes it with the event object. An
 * entry is removed when its last listener goes, so key presence means at least one listener
 * exists. Typed Listener wrappers forward to the general Delegate methods.
 */
using System;
using System.Collections.Generic;

namespace jaldatec.events
{
    public class EventDispatcher
    {
        public delegate void Listener( BaseEvent p_event );

        private Dictionary< Enum, Delegate > m_table;

        public EventDispatcher()
        {
            m_table = new Dictionary< Enum, Delegate >();
        }

        public void AddDelegate( Enum p_type, Delegate p_listener )
        {
            // Delegate.Combine appends to the list, so a listener added twice runs twice. Keys are
            // boxed enums, so equal numbers from different enum types are separate entries.
            m_table[ p_type ] = m_table.ContainsKey( p_type ) ? Delegate.Combine( m_table[ p_type ], p_listener ) : p_listener;
        }

        public void RemoveDelegate( Enum p_type, Delegate p_listener )
        {
            if ( !m_table.ContainsKey( p_type ) )
            {
                return;
            }

            // Delegate.Remove takes out the last matching occurrence and returns null when none
            // remain, which then drops the key.
            Delegate d = Delegate.Remove( m_table[ p_type ], p_listener );

            if ( d == null )
            {
                m_table.Remove( p_type );
                return;
            }

            m_table[ p_type ] = d;
        }

        public void AddListener( Enum p_type, Listener p_listener )
        {
            AddDelegate( p_type, p_listener );
        }

        public void RemoveListener( Enum p_type, Listener p_listener )
        {
            RemoveDelegate( p_type, p_listener );
        }

        public void RemoveAllListeners( Enum p_type )
        {
            m_table.Remove( p_type );
        }

        public bool HasListener( Enum p_type )
        {
            return m_table.ContainsKey( p_type ) ? m_table[ p_type ].GetInvocationList().Length > 0 : false;
        }

        public virtual void Dispatch( BaseEvent p_event )
        {

            if ( !m_table.ContainsKey( p_event.type ) )
            {
                return;
            }

            if ( p_event.target == null )
            {
                // An event with no target gets the dispatcher itself as its source.
                p_event.target = this;
            }

            // DynamicInvoke checks the argument type at run time, so each stored delegate must
            // accept this event's type. An exception thrown by a listener arrives wrapped in a
            // TargetInvocationException.
            m_table[ p_event.type ].DynamicInvoke( new object[] { p_event } );
        }

        public void ClearAllListeners()
        {
            m_table.Clear();
        }
    }
}
