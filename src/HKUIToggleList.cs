/*
 * Radio-style group. OnHKUIToggleClick or SetSelected records the current toggle, then
 * OnHKToggleChange selects only that toggle among UIToggles and runs the action list for its
 * index. Awake plays the window fly-in sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKUIToggleList : MonoBehaviour
{
    public HKUIToggle[] UIToggles;

    private HKUIToggle currToggle;

    /*********** 动作方法 ***********/
    public List<EventDelegate> Function1Action = new List<EventDelegate>();
    /// <summary>
    /// Lists 1 to 4 match UIToggles indices 0 to 3. A toggle at index 4 or above updates the
    /// visuals, but no list runs.
    /// </summary>
    public List<EventDelegate> Function2Action = new List<EventDelegate>();
    public List<EventDelegate> Function3Action = new List<EventDelegate>();
    public List<EventDelegate> Function4Action = new List<EventDelegate>();

    void Awake()
    {
        HKAudio.Play("Sound_UI_Window_FlyIn");
    }

    // Use this for initialization
    void Start()
    {

    }

    public void OnHKUIToggleClick(GameObject go)
    {
        // If go has no HKUIToggle, currToggle becomes null: every toggle is deselected and
        // Function1Action runs.
        currToggle = go.GetComponent<HKUIToggle>();
        OnHKToggleChange();
    }

    public void OnHKToggleChange()
    {
        // selectedIndex stays 0 when no entry matches, so the first action list runs by default.
        int selectedIndex = 0;
        for (int i = 0; i < UIToggles.Length; i++)
        {
            HKUIToggle toggle = UIToggles[i];
            if (toggle != null)
            {
                // Null entries are skipped, but their index is still counted.
                toggle.SetData(toggle == currToggle);
                if (toggle == currToggle)
                {
                    selectedIndex = i;
                }
            }
        }

        switch (selectedIndex)
        {
            case 0:
                ExecuteMeath(Function1Action);
                break;
            case 1:
                ExecuteMeath(Function2Action);
                break;
            case 2:
                ExecuteMeath(Function3Action);
                break;
            case 3:
                ExecuteMeath(Function4Action);
                break;
        }
    }

    private void ExecuteMeath(List<EventDelegate> list)
    {
        // Only runs the list when it holds a valid delegate.
        if (EventDelegate.IsValid(list))
            EventDelegate.Execute(list);
    }

    public void SetSelected(int index)
    {
        // Only the upper bound is checked, so a negative index throws IndexOutOfRangeException.
        if (UIToggles.Length > index)
        {
            currToggle = UIToggles[index];
            OnHKToggleChange();
        }
    }
}
