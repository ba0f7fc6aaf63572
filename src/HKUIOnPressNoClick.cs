/*
 * Turns a press-and-release without dragging into event 1075. Pressing clears the press flag and
 * any drag sets it. On release, a touch that was not dragged broadcasts type and obj, but only
 * when obj is set.
 */
using UnityEngine;

public class HKUIOnPressNoClick : MonoBehaviour {

    public GameObject obj;
    public int type = 1;
    bool press;
   
    void Start () {
        UIEventListener.Get(this.gameObject).onDrag += onDrag;
        UIEventListener.Get(this.gameObject).onPress += onPress;
    }

    public void onDrag(GameObject obj, Vector2 delta)
    {
        press = true;
    }

    void onPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            press = false;
        }
        else
        {
            // The flag is set by onDrag, so a release after dragging sends nothing.
            if (press)
                return;

            if (obj != null) 
            {
                object[] param = new object[2];
                param[0] = type;
                param[1] = obj;
                HKEventSystem.getInstance().broadcastEvent(1075, param);
            }
               
        }
    }
}
