/*
 * Opens a game module named by an int id. The id must have a module-open table row and must not be
 * in invisibleList; the module is then marked open with the row's showTip setting. If the main
 * city window is present, the control for that module is shown, after which
 * HKCityMainManager.CheckAll runs. For modules with showTip, a visible menu window also redraws
 * its function buttons.
 */
using HKNetCore;

/// <summary>
/// 模块开启
/// </summary>
public class C100607_ModuleOpen_Back
{
    public static void parseData()
    {

        HKModuleDefine.moduleType type = (HKModuleDefine.moduleType)HKNetWorkMessageBack.ReadInt();
        Table_ModuleOpenModel moduleData = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(type);

        if (moduleData == null)
        {
            HKDebug.Error("错误的模块ID:" + type);
            return;    
        }

        // Modules in invisibleList return before being marked open, so none of the UI updates
        // below run for them.
        if (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().invisibleList.Contains(type))
        {
            return;
        }
        HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().SetModuleOpen(type, moduleData.showTip);

        // Each branch below checks the window for null before touching it.
        HKCityMainWindowLayer window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCityMainWindowLayer>(HKUIDefine.WindowType.MainCity, false);
        //判断是否刷新主界面
        if (type == HKModuleDefine.moduleType.Task_daily )
        {
            if (window != null)
            {
                window.UpdateTaskButtonsState();
            }
        }
        else if (type == HKModuleDefine.moduleType.FriendsLists)
        {
            if(window!=null)
                window.m_friendsListBtn.SetMenuState(true);
        }
        else if (type == HKModuleDefine.moduleType.MoreStrong)
        {
            if (window != null)
                window.m_moreStrongButton.SetMenuState(true);        
        }
        else if (type == HKModuleDefine.moduleType.Chat)
        {
            //聊天，队伍权限开启需要显示tipsmanager
            if (window != null)
            {
                window.tipManager.gameObject.SetActive(true);
            }
        }



        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckAll();

        // Modules without a tip stop here, after CheckAll has already run.
        if (!moduleData.showTip)
            return;
        //处理菜单窗口的问题
        HKMenuWindow wdMenu = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKMenuWindow>(HKUIDefine.WindowType.MenuWindow, false);
        if (wdMenu != null && wdMenu.gameObject.activeInHierarchy)
        {
            wdMenu.ShowFunctionButton();
        }

    }
}
