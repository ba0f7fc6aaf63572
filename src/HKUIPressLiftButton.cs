/*
 * Forwards NGUI's OnPress message to one of two inspector-set delegates: PressEvent on press and
 * LiftEvent on release.
 */
using UnityEngine;

public class HKUIPressLiftButton : MonoBehaviour { 

    public EventDelegate PressEvent;
    public EventDelegate LiftEvent;  
    private void OnPress(bool _isPress)
    {
        if (_isPress)
        {
            PressEvent.Execute();
        }
        else 
        {
            LiftEvent.Execute();
        } 
    }
}
