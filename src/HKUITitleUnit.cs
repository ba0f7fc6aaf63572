/*
 * One entry in a title group. SetData stores the TitleUnit and fills the name, the time icon, the
 * not-obtained mark and a tag. The tag says whether the title is in use as the property title, the
 * shown title or both. OnUpdate refreshes only the mark and the tag for the stored data. The
 * static current field holds the one selected entry, which loses its shading. Selecting an entry
 * asks HKUIManager to update the title settings window, whose viewUnit reads current.
 */
using UnityEngine;

public class HKUITitleUnit : MonoBehaviour
{
    public UILabel HasSetting;
    public UILabel HasNoGet;
    public UISprite ShaderUISprite;
    public UILabel TitleName;
    public UISprite TimeUiSprite;
    public static HKUITitleUnit current = null;//记录当前选中的标记

    public HKTitleSystemDefine.TitleUnit data;

    public void SetData(HKTitleSystemDefine.TitleUnit _unit)
    {
        // The display name drops the '#' and one leading color tag. For example, "[c]A#B" becomes
        // "[c]AB" and then "AB". A name with more than one ']' keeps its tags, because that split
        // gives more than two parts.
        string[] nameContent = _unit.model.title_name_i18n.Split(new char[] { '#' });
        string name = string.Empty;
        if (nameContent.Length == 2)
        {
            name = nameContent[0] + nameContent[1];
        }
        else
        {
            name = _unit.model.title_name_i18n;
        }
        nameContent = name.Split(new char[] { ']' });
        if (nameContent.Length == 2)
        {
            name = nameContent[1];
        }
        TitleName.text = name;

        TimeUiSprite.enabled = _unit.model.valid_time > 0;
        // At build time the shading is off only if this entry is already current.
        ShaderUISprite.enabled = current != this;
        HasNoGet.gameObject.SetActive(!_unit.IsGet);
        // The tag checks are ordered: both IDs matching comes first, then the property title
        // alone, then the shown title alone. No match hides the tag.
        bool hasSetting = true;
        if (_unit.model.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentPropertyID &&
            _unit.model.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentShowTitleID)
        {
            HasSetting.text = "属性▪显示";
        }
        else if (_unit.model.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentPropertyID)
        {
            HasSetting.text = "属性";
        }
        else if (_unit.model.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentShowTitleID)
        {
            HasSetting.text = "显示";
        }
        else
        {
            hasSetting = false;
        }
        HasSetting.gameObject.SetActive(hasSetting);

        data = _unit;
    }

    /// <summary>
    /// Needs SetData to have run first, since it reads data.
    /// </summary>
    public void OnUpdate()
    {
        HasNoGet.gameObject.SetActive(!data.IsGet);
        bool hasSetting = true;
        if (data.model.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentPropertyID &&
            data.model.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentShowTitleID)
        {
            HasSetting.text = "属性▪显示";
        }
        else if (data.model.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentPropertyID)
        {
            HasSetting.text = "属性";
        }
        else if (data.model.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentShowTitleID)
        {
            HasSetting.text = "显示";
        }
        else
        {
            hasSetting = false;
        }
        HasSetting.gameObject.SetActive(hasSetting);
    }

    public void OnClick()
    {
        ToSelected();
    }

    public void ToSelected()
    {
        // Shades the previous selection again, so only the newly selected entry stays unshaded.
        if (current != null)
        {
            current.ToNomal();
        }
        current = this;
        ShaderUISprite.enabled = false;

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.TitleSettingWindow);
    }

    public void ToNomal()
    {
        ShaderUISprite.enabled = true;
    }
}
