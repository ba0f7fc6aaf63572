// Stand-in for the Mecanim state-event plugin: MecanimBehaviour, the base of components that hook animator states (written from its callers in src/).
// Each frame it reads the Animator's current state and calls the hooks for leaving the old state, entering the new one
// and the normalised times passed, and sets the bound flags as animator parameters. Named clip events (On) would come
// from baked clip data, which is not here: the attack events are raised at plain default times of the state, others not,
// and only while the object's MecanimEvents (the component that raises them) is enabled.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

[RequireComponent(typeof(MecanimEvents))]
public class MecanimBehaviour : MonoBehaviour
{
    static readonly Dictionary<string, float> s_eventTimes = new Dictionary<string, float>
    {
        ["attack_start"] = 0f, ["attack_key_frame"] = 0.5f, ["attack_end"] = 0.9f,
    };

    protected readonly StateSet states = new StateSet();
    protected Machine machine;

    protected virtual void Awake()
    {
        machine = new Machine();
    }

    void Update()
    {
        Animator animator = GetComponent<Animator>();
        if (machine != null && machine.isRunEnable && animator != null)
        {
            states.Push(animator);
            machine.Run(states, animator.GetCurrentAnimatorStateInfo(0), GetComponent<MecanimEvents>().enabled);
        }
    }

    /// <summary>Follows the animator's state and calls the hooks; isRunEnable turns it off and on.</summary>
    public class Machine
    {
        public bool isRunEnable = true;
        string current;
        int currentHash;
        float lastTime;

        internal void Run(StateSet states, AnimatorStateInfo info, bool events)
        {
            float time = info.normalizedTime;
            if (info.nameHash != currentHash || time < lastTime)
            {
                string old = current, entered = states.NameOf(info);
                current = entered;
                currentHash = info.nameHash;
                lastTime = -1e-6f;
                if (old != null)
                {
                    states[old].Leave(entered);
                }
                if (entered != null)
                {
                    states[entered].Enter(info.nameHash, old);
                }
            }
            if (current != null)
            {
                states[current].Pass(lastTime, time, events);
            }
            lastTime = time;
        }
    }

    /// <summary>The hooked states by full path name, and the flags bound to animator parameters.</summary>
    public class StateSet
    {
        readonly Dictionary<string, State> byName = new Dictionary<string, State>();
        readonly Dictionary<string, Func<bool>> parameters = new Dictionary<string, Func<bool>>();

        /// <summary>The hooks of one or more states: a hook added here is added to each of them.</summary>
        public State this[params string[] names]
        {
            get
            {
                List<State> group = new List<State>();
                foreach (string name in names)
                {
                    if (!byName.ContainsKey(name))
                    {
                        byName[name] = new State();
                    }
                    group.Add(byName[name]);
                }
                return group.Count == 1 ? group[0] : new State(group);
            }
        }

        /// <summary>Binds a bool field to the animator parameter of the given name.</summary>
        public string this[Expression<Func<bool>> flag]
        {
            set { parameters[value] = flag.Compile(); }
        }

        internal void Push(Animator animator)
        {
            foreach (KeyValuePair<string, Func<bool>> parameter in parameters)
            {
                animator.SetBool(parameter.Key, parameter.Value());
            }
        }

        internal string NameOf(AnimatorStateInfo info)
        {
            foreach (string name in byName.Keys)
            {
                if (info.IsName(name))
                {
                    return name;
                }
            }
            return null;
        }
    }

    /// <summary>The hooks of a state: on entering and leaving it (from or to a given state) and at a normalised time.</summary>
    public class State
    {
        readonly List<State> group;
        readonly List<Action<int>> enter = new List<Action<int>>();
        readonly List<Action> leave = new List<Action>(), start = new List<Action>(), final = new List<Action>();
        readonly List<KeyValuePair<string, Action>> enterFrom = new List<KeyValuePair<string, Action>>(), leaveTo = new List<KeyValuePair<string, Action>>();
        readonly List<KeyValuePair<float, Action>> at = new List<KeyValuePair<float, Action>>(), named = new List<KeyValuePair<float, Action>>();

        internal State(List<State> group = null)
        {
            this.group = group;
        }

        State Each(Action<State> add)
        {
            (group ?? new List<State> { this }).ForEach(add);
            return this;
        }

        internal void Enter(int nameHash, string from)
        {
            enterFrom.FindAll(p => p.Key == from).ForEach(p => p.Value());
            enter.ForEach(a => a(nameHash));
            start.ForEach(a => a());
        }

        internal void Leave(string to)
        {
            leaveTo.FindAll(p => p.Key == to).ForEach(p => p.Value());
            leave.ForEach(a => a());
            final.ForEach(a => a());
        }

        internal void Pass(float from, float to, bool events)
        {
            at.FindAll(p => p.Key > from && p.Key <= to).ForEach(p => p.Value());
            if (events)
            {
                named.FindAll(p => p.Key > from && p.Key <= to).ForEach(p => p.Value());
            }
        }

        public State TransitionIn(Action<int> hook)
        {
            return Each(s => s.enter.Add(hook));
        }

        public State TransitionInFrom(string from, Action hook)
        {
            return Each(s => s.enterFrom.Add(new KeyValuePair<string, Action>(from, hook)));
        }

        public State TransitionOut(Action hook)
        {
            return Each(s => s.leave.Add(hook));
        }

        public State TransitionOutTo(string to, Action hook)
        {
            return Each(s => s.leaveTo.Add(new KeyValuePair<string, Action>(to, hook)));
        }

        public State Start(Action hook)
        {
            return Each(s => s.start.Add(hook));
        }

        public State Finally(Action hook)
        {
            return Each(s => s.final.Add(hook));
        }

        public State At(float normalizedTime, Action hook)
        {
            return Each(s => s.at.Add(new KeyValuePair<float, Action>(normalizedTime, hook)));
        }

        /// <summary>A named clip event, raised at its default time (s_eventTimes).</summary>
        public State On(string eventName, Action<int> hook)
        {
            float time;
            return s_eventTimes.TryGetValue(eventName, out time) ? Each(s => s.named.Add(new KeyValuePair<float, Action>(time, () => hook(0)))) : this;
        }
    }
}
