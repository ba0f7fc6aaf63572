/*
 * Stores the pending guild application count and refreshes the guild manage tips and its function
 * list tip. If the guild manage window is active, its red tips are also updated.
 */
using UnityEngine;

/// <summary>
/// 公会tips
/// </summary>
public class C_102219_GuildTips
{

    /** 接收13087公会申请tips红点 */
    public static void parseData()
    {
        // The count is stored as read, including zero.
        int checkApplyNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().checkApplyNum = checkApplyNum;

        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildShowTipsForGuildManage();
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ChangeFunctionListTips(HKUIDefine.WindowType.GuildManageWindow, HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().GuildCheckApplyTips());
        
        
        var windowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GuildManageWindow, false);
        if (null != windowObj && windowObj.activeInHierarchy)
        {
            var win = windowObj.GetComponent<HKGuildManageWindow>();
            win.ChangeRedTips();
        }
    }
}
