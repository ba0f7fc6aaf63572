// Stand-in for NGUI's UIToggle: a checkbox whose changes run the onChange list; toggles of one group are exclusive (written from its callers in src/).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> active = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    // Saved checked in its view: checked at its start, its onChange run, as NGUI does.
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (value == mValue)
            {
                return;
            }
            if (value && group != 0)
            {
                foreach (UIToggle t in active.ToArray())
                {
                    if (t != this && t.group == group)
                    {
                        t.value = false;
                    }
                }
            }
            mValue = value;
            UIToggle before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }

    protected virtual void OnEnable()
    {
        active.Add(this);
    }

    protected virtual void OnDisable()
    {
        active.Remove(this);
    }

    protected virtual void Start()
    {
        if (startsActive)
        {
            value = true;
        }
    }

    // A click checks it; only a toggle outside a group unchecks itself.
    protected virtual void OnClick()
    {
        if (enabled && (group == 0 || !mValue))
        {
            value = !mValue;
        }
    }
}
