/*
 * Turns a 3D model about its vertical axis when the player drags across a texture, and broadcasts
 * CODE_1006 and CODE_1003 when that texture is pressed.
 */
using UnityEngine;

public class EquipWindow3DModelTextureListener : HKUIWindowBase
{

    /// <summary>
    /// 模型
    /// </summary>
    public GameObject model_3d;
    public GameObject texture;


    void Start()
    {
        UIEventListener.Get(texture).onDrag = onDrag;
        UIEventListener.Get(texture).onPress = onPress;
    }

    /// <summary>
    /// 拖动回调
    /// </summary>
    public void onDrag(GameObject obj, Vector2 delta)
    {
        if (model_3d == null)
        {
            return;
        }

        Vector3 eulerAngles = model_3d.transform.localEulerAngles;

        // One pixel of horizontal drag equals one degree: dragging 15 pixels right lowers the y
        // angle by 15.
        eulerAngles.y -= delta.x;


        ///save euler angles
        model_3d.transform.localEulerAngles = eulerAngles;
    }
    void onPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1006, null);
            HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1003, null);
        }
    }

    
  
    
}
