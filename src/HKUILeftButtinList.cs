/*
 * Handles a group of UIToggles on a side menu. When a toggle turns on, OnToggleChange hides the
 * Icon sprite of the active toggle and shows it on the others. It then runs one of four
 * EventDelegate lists, chosen by the active toggle's object name. Awake plays a fly-in sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKUILeftButtinList : MonoBehaviour {

    public UIToggle[] UIToggles;

    public void OnToggleChange()
    {
        // NGUI reports both turning on and turning off, so only the toggle that became active
        // proceeds. Each switch therefore runs its list once.
        if (!UIToggle.current.value)
        {
            return;
        }
        foreach(UIToggle _toggle in UIToggles)
        {
            Transform _spriteTransform = _toggle.transform.FindChild("Icon");
            if(_spriteTransform.GetComponent<UISprite>() != null)
                _spriteTransform.GetComponent<UISprite>().enabled = _toggle != UIToggle.current;
        }
        // The names "0 Function" to "3 Function" map to Function1Action to Function4Action; any
        // other name runs nothing.
        switch (UIToggle.current.name)
        {
            case "0 Function":
                foreach (EventDelegate item in Function1Action)
                {
                    item.Execute();
                }
                break;
            case "1 Function":
                foreach (EventDelegate item in Function2Action)
                {
                    item.Execute();
                }
                break;
            case "2 Function":
                foreach (EventDelegate item in Function3Action)
                {
                    item.Execute();
                }
                break;
            case "3 Function":
                foreach (EventDelegate item in Function4Action)
                {
                    item.Execute();
                }
                break;
        }
    }

    void Awake()
    {
        HKAudio.Play("Sound_UI_Window_FlyIn", 1f);
    }

    public List<EventDelegate> Function1Action = new List<EventDelegate>();
    public List<EventDelegate> Function2Action = new List<EventDelegate>();
    public List<EventDelegate> Function3Action = new List<EventDelegate>();
    public List<EventDelegate> Function4Action = new List<EventDelegate>();
}
