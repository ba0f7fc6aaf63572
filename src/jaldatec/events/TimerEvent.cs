/*
 * Event with Start, Step and Complete types. It exposes its target as a Timer and its type as the
 * Type enum.
 */
using System;
using jaldatec.system;

namespace jaldatec.events
{
    public class TimerEvent : BaseEvent
    {
        public enum Type
        {
            Start,
            Step,
            Complete
        }

        public TimerEvent(Type p_type, params object[] p_args) : base(p_type, p_args)
        {

        }

        public new Timer target
        {
            get
            {
                // Returns null if the source object is not a Timer.
                return base.target as Timer;
            }

            set
            {
                base.target = value;
            }
        }

        public new Type  type
        {
            get
            {
                // The unboxing cast throws if base.type was set to a value of another enum type
                // through a BaseEvent reference.
                return (Type)base.type;
            }

            set
            {
                base.type = value;
            }
        }
    }
}
