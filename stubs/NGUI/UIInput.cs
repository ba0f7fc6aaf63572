// Stand-in for NGUI's UIInput: a text field whose value shows in its label and whose changes run onChange (written from its callers in src/).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public bool isSelected;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (value == mValue)
            {
                return;
            }
            mValue = value;
            if (label != null)
            {
                label.text = value;
            }
            EventDelegate.Execute(onChange);
        }
    }
}
