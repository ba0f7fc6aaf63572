/*
 * Applies title state from the server to TitleData and the UI. TitleInfoBack marks owned titles
 * and their end times, then switches the shown title and the property title. Each switch refreshes
 * the old and new UI units and the title settings window, and the shown-title switch also
 * refreshes the hero's overhead title. Setting requests go out through reqTitleSetting, whose last
 * flag is true for the shown title and false for the property title. Every unit lookup passes
 * through HKTitleDataManager, so the title table must be loaded first.
 */
using HKTitleSystemDefine;
using System.Collections.Generic;
using UnityEngine;

public class HKTitleManager : HKSingletonMonoBehaviour<HKTitleManager>
{
    public TitleData data = new TitleData();

    public void TitleInfoBack(int _currentId, int _currentShow, List<KeyValuePair<int, int>> _dataList)
    {
        // Each pair is a title id and its end time. Ids with no loaded unit are logged and
        // skipped, and titles not listed keep their current IsGet.
        for (int index = 0; index < _dataList.Count; ++index)
        {
            if (this.data.getUnit(_dataList[index].Key) == null)
            {
                HKDebug.Error((object)("没有找到称号：" + (object)_dataList[index].Key), "HKDEBUG");
            }
            else
            {
                this.data.getUnit(_dataList[index].Key).EndTime = _dataList[index].Value;
                this.data.getUnit(_dataList[index].Key).IsGet = true;
            }
        }
        this.ChangeShowTitle(_currentShow);
        this.ChangePropertyTitle(_currentId);
    }

    private void ChangeShowTitle(int _id)
    {
        // An unchanged id returns at once, so no UI refresh happens.
        if (this.data.CurrentShowTitleID == _id)
            return;
        // The old unit must be captured before the id changes, because CurrentShowTitleUnit is
        // computed from CurrentShowTitleID.
        TitleUnit _old = (TitleUnit)null;
        if (this.data.CurrentShowTitleUnit != null && null != (Object)this.data.CurrentShowTitleUnit.UiUnit)
            _old = this.data.CurrentShowTitleUnit;
        this.data.CurrentShowTitleID = _id;
        if (this.data.CurrentShowTitleUnit != null && null != (Object)this.data.CurrentShowTitleUnit.UiUnit)
        {
            this.data.CurrentShowTitleUnit.UiUnit.OnUpdate();
            // Units of title_type 3 or 4 also become the single current UI unit.
            if (this.data.CurrentShowTitleUnit.isOnly)
                HKUITitleUnit.current = this.data.CurrentShowTitleUnit.UiUnit;
        }
        if (_old != null)
            _old.UiUnit.OnUpdate();
        if (this.data.CurrentShowTitleUnit != null && null != (Object)this.data.CurrentShowTitleUnit.UiUnit)
            this.data.CurrentShowTitleUnit.UiUnit.OnUpdate();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.TitleSettingWindow);
        if (!((Object)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui != (Object)null))
            return;
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui.InitVipTitle();
    }

    private void ChangePropertyTitle(int _id)
    {
        if (this.data.CurrentPropertyID == _id)
            return;
        TitleUnit _old = (TitleUnit)null;
        if (this.data.CurrentPropertyTitleUnit != null && null != (Object)this.data.CurrentPropertyTitleUnit.UiUnit)
            _old = this.data.CurrentPropertyTitleUnit;
        this.data.CurrentPropertyID = _id;
        if (this.data.CurrentPropertyTitleUnit != null && null != (Object)this.data.CurrentPropertyTitleUnit.UiUnit)
        {
            this.data.CurrentPropertyTitleUnit.UiUnit.OnUpdate();
            if (this.data.CurrentPropertyTitleUnit.isOnly)
                HKUITitleUnit.current = this.data.CurrentPropertyTitleUnit.UiUnit;
        }
        if (_old != null)
            _old.UiUnit.OnUpdate();
        if (this.data.CurrentPropertyTitleUnit != null && null != (Object)this.data.CurrentPropertyTitleUnit.UiUnit)
            this.data.CurrentPropertyTitleUnit.UiUnit.OnUpdate();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.TitleSettingWindow);
    }

    public void UnInstallTitle(int _id)
    {
        // _id must resolve to a loaded title, since the log line reads its model's name.
        HKDebug.Log((object)("卸载了称号" + this.data.getUnit(_id).model.title_name_i18n), "g", "HKDEBUG");
        // When _id is the shown title, this branch clears the shown title's unit and id.
        if (this.data.CurrentShowTitleID == _id)
        {
            // Captured before the id is zeroed, because after that CurrentShowTitleUnit returns
            // null: id 0 has no model.
            TitleUnit currentPropertyTitleUnit = this.data.CurrentShowTitleUnit;
            this.data.CurrentShowTitleID = 0;
            currentPropertyTitleUnit.IsGet = false;
            if (null != (Object)currentPropertyTitleUnit.UiUnit)
                currentPropertyTitleUnit.UiUnit.OnUpdate();
            if (!((Object)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui != (Object)null))
                return;
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui.InitVipTitle();
        }
        else
            this.data.getUnit(_id).IsGet = false;
    }

    public void OnSettingPropertyTitle(int _id, bool _isUes)
    {
        HKRequestManager.getInstance().reqTitleSetting(_id, _isUes, false);
    }

    public void OnSettingShowTitle(int _id, bool _isUes)
    {
        HKRequestManager.getInstance().reqTitleSetting(_id, _isUes, true);
    }

    public void ClearData()
    {
        HKDebug.Log((object)"称号管理器清除", "g", "HKDEBUG");
        // Only the groups are emptied and the current ids are kept. HKTitleDataManager.ClearData
        // reloads the table right after, which rebuilds the groups.
        this.data.GroupList.Clear();
        HKUITitleSettingWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUITitleSettingWindow>(HKUIDefine.WindowType.TitleSettingWindow, false);
        if (!((Object)window != (Object)null))
            return;
        window.ClearData();
    }
}
