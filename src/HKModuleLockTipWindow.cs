/*
 * Explains why a module is locked. SetData looks up the module's open data and writes either the
 * task or the level requirement plus a description. Opening moves the window under the front UI
 * root, puts its whole hierarchy on the front layer and hides the mercenary 3D detail model.
 * Closing reverses both steps. A click on the mask closes it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 模块解锁提示窗口
/// </summary>
public class HKModuleLockTipWindow : HKUIWindowBase {

    public UISprite mask_bg;

    public UILabel tipLabel;

    public UILabel descLabel;

    Table_ModuleOpenModel model;

    void Awake()
    {
        UIEventListener.Get(mask_bg.gameObject).onClick += OnMaskClick;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        ToHighLevel();
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().SetDeatilMercen3DActive(false);
    }

    public override void OnClose()
    {
        base.OnClose();
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().SetDeatilMercen3DActive(true);
        ToNormalLevel();
    }
    private void ToNormalLevel()
    {
        // Acts only when the window is not already under the normal root. If that root is not
        // found, the parent stays the same but every child is still switched to the UI layer.
        if (transform.parent.name != "HKUI Root(2D)")
        {
            GameObject root = GameObject.Find("HKUI Root(2D)");
            if (root != null)
                transform.parent = root.transform;
            List<Transform> list = HKFindTools.GetAllChildren(this.transform);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].gameObject.layer = LayerMask.NameToLayer("UI");
            }
        }
    }

    /// <summary>
    /// Mirror of ToNormalLevel, targeting the front root and the UIFront layer.
    /// </summary>
    private void ToHighLevel()
    {
        if (transform.parent.name != "HKUI Root_Front(2D)")
        {
            GameObject root = GameObject.Find("HKUI Root_Front(2D)");
            if (root != null)
                transform.parent = root.transform;
            List<Transform> list = HKFindTools.GetAllChildren(this.transform);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].gameObject.layer = LayerMask.NameToLayer("UIFront");
            }
        }
    }
    public void SetData(HKModuleDefine.moduleType _modelType)
    {
        model = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(_modelType);
        // Missing open data sends a tip, closes the window and logs an error, leaving the labels
        // unchanged.
        if (model == null)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("[7eadb8]尚未解锁[-]|"+ _modelType);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ModuleLockTipWindow);
            HKDebug.Error("缺少对应的数据ModuleType:" + _modelType, "HKDEBUG");
            return;
        }
        tipLabel.text = "[7eadb8]";
        // A completion task takes priority over the level. If the task lookup fails, or the level
        // is 100 or above (which only sends a tip), the label keeps just its colour tags.
        if (model.done_task != 0)
        {
            Table_TaskModel taskModel = HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().GetDataById(model.done_task);
            if (taskModel != null)
            {
                tipLabel.text += string.Format("完成“[c7e8ef]{0}[-]”任务之时解锁[c7e8ef]{1}[-]功能。", taskModel.name_i18n, model.model_name_i18n);
            }
        }
        else if (model.unlock_level >= 100)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("暂未开放,敬请期待!"));
        }
        else
        {
           tipLabel.text += string.Format("主角达到[77e8ef]{0}[-]级开启[c7e8ef]{1}[-]功能", model.unlock_level, model.model_name_i18n);
        }
        tipLabel.text += "[-]";

        // Regex.Unescape turns escape sequences such as \n stored in the table text into real
        // characters.
        descLabel.text = "[7eadb8]"+System.Text.RegularExpressions.Regex.Unescape(model.tip_desc_i18n) + "[-]";

    }
    private void OnMaskClick(GameObject go)
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ModuleLockTipWindow);
    }
}
