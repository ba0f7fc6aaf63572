/*
 * On click, looks up the description entry for descId and opens the shared description window with
 * it. A descId of -1, or an id with no table entry, shows a tip message and stops. Otherwise
 * openWinAction runs first, then the window opens with closeWinAction.
 */
using UnityEngine;

public class HKShowDescButton : MonoBehaviour {

    public int descId = -1;

    public Vector3 offset;

    public EventDelegate openWinAction;

    public EventDelegate closeWinAction;

    void OnClick(){
        if(descId == -1)
        {   
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("暂无描述信息", false);
            return;
        }
        HKItemDataBase dataBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(descId);
        TableModelDescModel model = HKSingletonMonoBehaviour<HKModelDescModelManager>.GetInstance().GetModelDescTableById(descId);
        if(model == null)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("暂无描述信息", false);
            HKDebug.Error("找不到描述Id:" + descId);
            return;
        }

        if(openWinAction != null)
            openWinAction.Execute();
        
        // The shared window's offset is set before opening, so each button places it at its own
        // offset.
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().descTipWindow.offset.localPosition = offset;
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openDescWindow(model, closeWinAction);
        // 弹出详细描述的信息窗口
		
    }

}
