/*
 * Guild entry window with a create view and a join view, switched through the left toggles; it
 * registers itself with the guide manager and closes through HKGuildNetData.
 */
using UnityEngine;

public class HKGuildGetWindow : HKUIWindowBase, HKGuideCommpant
{
    public UIButton m_backButton;
    public UILabel label_Title;
    public HKGuildCreateWindow m_GuildCreatWin;
    public HKGuildApplicationWindow m_GuildApplicationWin;

    public UIToggle[] leftToggles;

    [HideInInspector]
    public int defaultToggles = 0;
    public GameObject[] Windows;

    // Use this for initialization
    void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);

        EventDelegate.Add(m_backButton.onClick, closeWindow);
    }

    public override void OnOpen()
    {
        OpenLeftMenuClick();
    }

    public void closeWindow()
    {
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseFirstLevelWin(HKUIDefine.WindowType.GuildGetWindow);
    }

    void OpenLeftMenuClick()
    {
        // If the first toggle is already on, the create view is shown directly; otherwise the
        // toggle is only switched on here.
        if (leftToggles[0].value)
        {
            GuildCreate();
        }
        else
        {
            leftToggles[0].value = true;
        }
    }

    public void GuildCreate()
    {
        ShowCreateWin(true);
    }

    public void GuildApplication()
    {
        ShowCreateWin(false);
    }

    void ShowCreateWin(bool isCreate)
    {
        // Exactly one child window is active: the create view refreshes through Result, the join
        // view through OpenWin, and the title follows the choice.
        label_Title.text = isCreate ? "创建公会" : "加入公会";
        m_GuildCreatWin.gameObject.SetActive(isCreate);
        m_GuildApplicationWin.gameObject.SetActive(!isCreate);
        if (!isCreate)
        {
            m_GuildApplicationWin.OpenWin();
        }
        else
        {
            m_GuildCreatWin.Result();
        }
    }

    #region 引导实现节点
    /// <summary>
    /// These guide hooks take no action in this window.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }

    public void GuideClear()
    {

    }
    #endregion
}
