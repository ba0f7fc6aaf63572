/*
 * Button window whose onClick runs the assigned action and ignores clicks when none is set.
 */
using System;

using UnityEngine;

public class HKEventButtonWindow : HKUIWindowBase
{
    public Action action;


    public void onClick()
    {
        if (action != null)
        {
            action();
        }

    }
}
