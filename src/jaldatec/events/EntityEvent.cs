/*
 * Event used by Entity bubbling. It is created with propagation on unless told otherwise, and its
 * target and currentTarget fields are typed as Entity.
 */
using System;

namespace jaldatec.events
{
    public class EntityEvent: BaseEvent
    {
        public bool stopPropagation;
        public Entity currentTarget;

        public EntityEvent(Enum p_type, params object[] p_args) : this(p_type, true, p_args)
        {

        }

        public EntityEvent(Enum p_type, bool p_propagate, params object[] p_args) : base(p_type, p_args)
        {
            // Stored inverted: passing p_propagate false sets stopPropagation, which halts
            // bubbling after the first Entity.
            this.stopPropagation = !p_propagate;
        }

        public new Entity target
        {
            get
            {
                // Returns null if the base target holds something that is not an Entity.
                return base.target as Entity;
            }

            set
            {
                base.target = value;
            }
        }
    }
}
