/*
 * Event payload carrying the enum type used for lookup, an optional source object and free-form
 * arguments.
 */
using System;

namespace jaldatec.events
{
    public class BaseEvent
    {
        public object target;
        public Enum type;
        public object[] args;

        public BaseEvent(Enum p_type, params object[] p_args)
        {
            type = p_type;
            args = p_args;
        }
    }
}
