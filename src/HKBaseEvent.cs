/*
 * An event type built on BaseEvent that can send itself through the shared HKApplicationEvent
 * dispatcher.
 */
using System;
using jaldatec.events;
using UnityEngine;

#pragma warning disable 0414

public class HKBaseEvent : BaseEvent
{
    public HKBaseEvent(Enum p_type, params object[] p_args) : base(p_type, p_args)
    {
    }

    public HKBaseEvent() : base(null)
    {
    }

    public void Send____()
    {
        // If no dispatcher has been set yet, the event is dropped without any log.
        if (HKApplicationEvent.eventDispatcher != null)
        {
            HKApplicationEvent.eventDispatcher.Dispatch(this);
        }
    }
}
