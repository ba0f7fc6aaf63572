/*
 * Runs the title settings screen. On open it requests title progress and builds one HKUITitleGroup
 * per group in HKTitleManager's data under TitleListRoot. It then fills the detail panel for
 * viewUnit, which is the title selected through HKUITitleUnit.current or a fallback title when
 * nothing is selected. The two setting buttons toggle the viewed title as the property title or
 * the shown title through HKTitleManager, passing whether to enable or disable it.
 * HKUITitleUnit.ToSelected asks HKUIManager to update this window.
 */
using UnityEngine;

public class HKUITitleSettingWindow : HKUIWindowBase, HKGuideCommpant
{
    public HKUIKeyValueUnit[] CenterInfos;
    public UILabel TitleName;//底下的属性，用称号名

    public UIGrid PropertyRoot;//属性列表
    public HKUIKeyValueUnit PropertyUnitPre;//属性pre

    public HKUITitleGroup GroupPre;//组
    public UITable TitleListRoot;

    public HKUIButton[] SettingButton;

    /// <summary>
    /// Init returns early while this is set; ClearData clears it.
    /// </summary>
    bool isInit = false;

    public void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
    }

    HKTitleManager manager { get { return HKSingletonMonoBehaviour<HKTitleManager>.GetInstance(); } }
    /// <summary>
    /// Re-evaluated on every access; OnUpdateInfo reads it many times.
    /// </summary>
    public HKTitleSystemDefine.TitleUnit viewUnit
    {
        get
        {
            if (HKUITitleUnit.current != null)
            {
                return HKUITitleUnit.current.data;
            }
            else//没有任何选择时默认查看第一个已经获得的称号。如果都没有获取的显示第一个称号
            {
                // Groups are scanned in order. Within a group, ret ends up as the last obtained
                // title in enumeration order, and the first group that holds any obtained title
                // returns it. If no title is obtained, errors are logged and the first title of
                // the first non-empty group is returned. Null comes back only when there are no
                // titles at all.
                HKTitleSystemDefine.TitleUnit ret = null;
                foreach (var group in manager.data.GroupList.Values)
                {
                    foreach (var item in group.Children.Values)
                    {
                        if (item.IsGet)
                        {
                            ret = item;
                        }
                    }
                    if (ret != null)
                    {
                        return ret;
                    }
                }
                HKDebug.Error("服务器下发的数据告诉我，这个人没有获得任何称号，这显然是错的。");
                HKDebug.Error("为了让游戏看起来正常，我先显示了一个");
                foreach (var group in manager.data.GroupList.Values)
                {
                    foreach (var item in group.Children.Values)
                    {
                        return item;
                    }
                }
                return null;
            }
        }
    }

    public override void OnOpen()
    {
        // The progress request is sent, then the panel is built from the data already present.
        HKRequestManager.getInstance().reqTitleProcInfo();
        Init();
        OnUpdateInfo();
    }
    public void ClearData()
    {
        isInit = false;
    }
    /// <summary>
    /// Returns early when isInit is set. Otherwise each group model gets its UIGroup component
    /// before Init is called on it.
    /// </summary>
    public override void Init()
    {
        if (isInit)
        {
            return;
        }

        // Existing group objects are removed before rebuilding.
        HKFindTools.DestoryAllChildren(TitleListRoot.transform);
        GameObject groupObj = null;
        HKUITitleGroup group = null;
        foreach (var item in manager.data.GroupList.Values)
        {
            groupObj = NGUITools.AddChild(TitleListRoot.gameObject, GroupPre.gameObject);
            item.UIGroup = groupObj.GetComponent<HKUITitleGroup>();
            groupObj.SetActive(true);

            item.UIGroup.Init(item);
        }
    }
    public override void OnUpdateInfo()
    {
        if (viewUnit == null)
        {
            HKDebug.Error("当前查看的单元为空，不可能为空的。出现联系阿杰");
            return;
        }
        if (viewUnit.model == null)
        {
            HKDebug.Error("当前查看的单元内容为空，ID:" + viewUnit.id);
            return;
        }
        // Type 3 names have the form prefix#suffix. For example, "[c]A#B" splits into "[c]A" and
        // "B"; colorC[0] is "[c", so the second text becomes "[c]B", carrying the prefix's leading
        // color tag onto the suffix.
        if (viewUnit.model.title_type == 3)//成就称号，需要截取一部分
        {
            string[] nameContent = viewUnit.model.title_name_i18n.Split(new char[] { '#' });
            // Any other number of parts logs an error and uses the full name for both texts.
            // TitleName keeps its previous text in that case.
            if (nameContent.Length != 2)
            {
                HKDebug.Error("称号：" + viewUnit.id + "的名称填写错误，格式：骑士#I");
                CenterInfos[0].SetData(viewUnit.model.title_name_i18n, viewUnit.model.title_name_i18n, viewUnit.model.title_icon);
            }
            else
            {
                string[] colorC = nameContent[0].Split(new char[] { ']' });
                CenterInfos[0].SetData(nameContent[0], colorC[0] + "]" + nameContent[1], viewUnit.model.title_icon);
                TitleName.text = nameContent[0];
            }
        }
        else
        {
            CenterInfos[0].SetData(viewUnit.model.title_name_i18n, string.Empty, viewUnit.model.title_icon);
            TitleName.text = viewUnit.model.title_name_i18n;
        }
        CenterInfos[1].SetValue(viewUnit.SurPlusTime);
        // The clock icon shows only for titles whose valid_time is above zero.
        CenterInfos[1].Icon.enabled = viewUnit.model.valid_time > 0;
        // The "(current/max)" progress is appended only for titles not yet obtained whose
        // CurrentProc isn't -1.
        if (viewUnit.IsGet || viewUnit.CurrentProc == -1)
        {
            CenterInfos[2].SetValue(viewUnit.model.title_desc_i18n);
        }
        else
        {
            CenterInfos[2].SetValue(viewUnit.model.title_desc_i18n + "(" + viewUnit.CurrentProc + "[2FDCD6]/[-]" + viewUnit.MaxProc + ")");
        }
        // CenterInfos[3] is shown only while the title is not obtained.
        CenterInfos[3].gameObject.SetActive(!viewUnit.IsGet);

        // Both setting buttons appear only for obtained titles, and their labels name the action
        // the next press will take.
        SettingButton[0].gameObject.SetActive(viewUnit.IsGet);//1是属性。0是显示
        SettingButton[1].gameObject.SetActive(viewUnit.IsGet);
        if (viewUnit.id == manager.data.CurrentPropertyID)
        {
            SettingButton[1].SetTitle("停用属性");
        }
        else
        {
            SettingButton[1].SetTitle("启用属性");
        }
        if (viewUnit.id == manager.data.CurrentShowTitleID)
        {
            SettingButton[0].SetTitle("取消显示");
        }
        else
        {
            SettingButton[0].SetTitle("启用显示");
        }
        // Property rows are rebuilt the same way as in HKUIPeerageCard.ToInfo; unknown property
        // IDs are logged and skipped.
        HKFindTools.DestoryAllChildren(PropertyRoot.transform);
        GameObject propertyObj = null;
        HKUIKeyValueUnit keyValueUnit = null;
        HKPropertyType type = null;
        foreach (var item in viewUnit.model.PropertiesDict)
        {
            type = HKSpritePropertyDefine.GetPropertyType(item.Key);
            if (type == null)
            {
                HKDebug.Error("未定义属性ID：" + item.Key + "。看见联系阿杰");
                continue;
            }
            propertyObj = NGUITools.AddChild(PropertyRoot.gameObject, PropertyUnitPre.gameObject);
            keyValueUnit = propertyObj.GetComponent<HKUIKeyValueUnit>();
            keyValueUnit.SetData(type.keyname, "+" + item.Value.ToString());
            propertyObj.SetActive(true);
        }
        PropertyRoot.repositionNow = true;
    }

    public void OnSettingProperty()
    {
        // The second argument is true when the viewed title isn't the current property title, so a
        // press enables it, or disables it if it already is.
        HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().OnSettingPropertyTitle(viewUnit.id, viewUnit.id != manager.data.CurrentPropertyID);
    }

    public void OnSettingShow()
    {
        // The same toggle rule applies to the shown title.
        HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().OnSettingShowTitle(viewUnit.id, viewUnit.id != manager.data.CurrentShowTitleID);
    }

    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }

    public void GuideClear()
    {

    }
}
