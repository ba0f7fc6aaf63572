/*
 * Runs a two-tab guide window that slides in and out horizontally. Opening slides the panel to x 0
 * and selects the constraint tab. The close button slides it to x -2100, and the window is closed
 * through the UI manager only when that tween ends. Tab clicks are routed by button name; they
 * swap which content layer is visible and move the shared title label under the clicked button. On
 * close, five windows are removed from the UI manager's ban list before the base close runs.
 */
using UnityEngine;

public class HKTaskGuideWindowManager : HKUIWindowBase, HKGuideCommpant
{
    /// <summary>
    /// 约束提升按钮
    /// </summary>
    public GameObject m_constraintGuideButton;

    /// <summary>
    /// 变强途径按钮
    /// </summary>
    public GameObject m_strongerGuideButton;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton m_coloseWindowButton;

    /// <summary>
    /// 灰色背景
    /// </summary>
    public GameObject m_shadeBackGround;

    /// <summary>
    /// 左上显示label
    /// </summary>
    public UILabel m_labelName;

    public GameObject m_taskGuideObject;

    public GameObject m_strongerObject;

    public GameObject m_runObject;

    /// <summary>
    /// Direction of the latest slide, read when the tween finishes to decide whether to close the
    /// window.
    /// </summary>
    private bool m_showOrHide;

    void Awake()
    {
        // Registers this window with the guide manager under its full type name during Awake.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, GetType().FullName);
    }

    void Start()
    {
        UIEventListener.Get(m_constraintGuideButton).onClick += SelectLayer;
        UIEventListener.Get(m_strongerGuideButton).onClick += SelectLayer;

        EventDelegate.Add(m_coloseWindowButton.onClick, CloseWindow);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        ShowOrHideAction(true);
        SelectLayer(m_constraintGuideButton);
        ShowOrHideRedPoint();
    }

    private void SelectLayer(GameObject _buttonObject)
    {
        string buttonName = _buttonObject.name;
        string titleName = string.Empty;
        // Only the two known button names set a title; any other name leaves titleName empty, and
        // the method then changes nothing.
        switch (buttonName)
        {
            case "Button_Constraint":
                titleName = HKI18NDefine.Translate_69;
                break;
            case "Button_Stronger":
                titleName = HKI18NDefine.Translate_41;
                break;
            default:
                break;
        }
        if (titleName != string.Empty)
        {
            // The label's parent object is moved under the chosen tab at zero offset, carrying the
            // title with it.
            GameObject labelObject = m_labelName.transform.parent.gameObject;
            labelObject.transform.parent = _buttonObject.transform;
            labelObject.transform.localPosition = Vector3.zero;
            labelObject.transform.localScale = Vector3.one;
            m_labelName.text = titleName;

            _buttonObject.transform.FindChild("Sprite_Icon").gameObject.SetActive(false);
            // The flag is true when the stronger tab is chosen. Then the constraint icon shows,
            // the stronger icon hides, and the stronger layer replaces the task guide layer.
            // Choosing the constraint tab gives the reverse.
            bool isSwitchButtonState = false;
            if (m_constraintGuideButton != _buttonObject)
            {
                isSwitchButtonState = true;
            }
            m_constraintGuideButton.transform.FindChild("Sprite_Icon").gameObject.SetActive(isSwitchButtonState);
            m_strongerGuideButton.transform.FindChild("Sprite_Icon").gameObject.SetActive(!isSwitchButtonState);
            m_taskGuideObject.SetActive(!isSwitchButtonState);
            m_strongerObject.SetActive(isSwitchButtonState);

        }
    }

    public void ShowOrHideRedPoint()
    {
        m_constraintGuideButton.transform.FindChild("Sprite_RedPoint").gameObject.SetActive(false);
        m_strongerGuideButton.transform.FindChild("Sprite_RedPoint").gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭 界面
    /// </summary>
    private void CloseWindow()
    {
        ShowOrHideAction(false);
    }

    private void ShowOrHideAction(bool _showOrHide)
    {
        m_showOrHide = _showOrHide;
        m_coloseWindowButton.enabled = true;
        float x = 0;
        // The shade stays active for the whole slide and is turned off when the tween finishes, so
        // input is blocked while the panel moves.
        m_shadeBackGround.SetActive(true);
        // The shown position is x 0 and the hidden one is x -2100; the move takes 0.18 s after a
        // 0.1 s delay.
        x = _showOrHide ? 0 : -2100;
        TweenPosition tweenPosition = TweenPosition.Begin(m_runObject, 0.18f, new Vector3(x, 0, 0));
        tweenPosition.delay = 0.1f;
        // The last argument makes the finish callback one-shot, so each slide adds one callback
        // that removes itself after firing.
        EventDelegate.Add(tweenPosition.onFinished, ShowOrHideBackGroundBoxCollider, true);
    }

    /// <summary>
    /// 显示或隐藏 背景BoxCollider,不让点击
    /// </summary>
    private void ShowOrHideBackGroundBoxCollider()
    {
        m_shadeBackGround.SetActive(false);
        if (!m_showOrHide)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.GuideTaskWindow, true);
            // After closing, the panel is pinned at the hidden x, so the next open slides in from
            // there.
            m_runObject.transform.localPosition = new Vector3(-2100, 0, 0);
        }
    }

    private void RemoveBanWindow()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainCity);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.TaskProgressWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MenuWindow);
    }

    public override void OnClose()
    {
        // Bans are removed before the base close runs.
        RemoveBanWindow();
        base.OnClose();
    }

    #region HKGuideCommpant 接口

    public void HaveGuideOfConstraint()
    {

    }

    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }

    public void GuideClear()
    {

    }
    #endregion
}
