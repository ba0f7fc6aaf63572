/*
 * Runs the title overlay of the camera close-up window. OnOpen hides both title backgrounds and
 * clears the name. SetName shows the Boss or Monster background at once, and one second later sets
 * the label text, plays a sound and restarts the label's scale tween. OnClose broadcasts event
 * 1132 before the base close. Skip forwards to the current Trigger_T_FirstMonster, and IsOpen
 * checks the window through HKUIManager.
 */
using UnityEngine;

public class HKUIFocusWindow : HKUIWindowBase {

    public enum TitleType
    {
        None = 0,
        Boss = 1,
        Monster = 2,
        // The plot triggers name this value in their params (Enum.Parse).
        不显示特写 = None
    }
    
    public UISprite[] backUiSprites;

    public UILabel nameUiLabel;

    /// <summary>
    /// 开始调用的函数
    /// </summary>
    public override void OnOpen()
    {
        Init();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public override void OnClose()
    {
        HKEventSystem.getInstance().broadcastEvent(1132, null);
        base.OnClose();
    }

    private void Init()
    { 
        foreach(UISprite item in backUiSprites)
        {
            item.gameObject.SetActive(false);
        }
        nameUiLabel.text = string.Empty;
        // SetName uses index 0 for Boss and index 1 for Monster, so the array is expected to hold
        // two entries; any other length only logs.
        if (backUiSprites.Length != 2)
        {
            HKDebug.Log("界面出错了，请给镜头界面的Title赋值。", "r", "HKDEBUG");
        }
    }

    /// <summary>
    /// 设置Boss名字
    /// </summary>
    /// <param name="_name"></param>
    public void SetName(TitleType _type, string _name)
    {
        // None, and its alias with the same value, shows no background but still schedules the
        // name display.
        switch (_type)
        {
            case TitleType.Boss:
                backUiSprites[0].gameObject.SetActive(true);
                break;
            case TitleType.Monster:
                backUiSprites[1].gameObject.SetActive(true);
                break;
        }

        //开启镜头特写， 1秒之后对走钱显示名字
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, delegate 
        {
            // The label is hidden, its text changed, then shown again, and the tween is reset so
            // the scale animation replays on every call.
            nameUiLabel.gameObject.SetActive(false);
            nameUiLabel.text = _name;
            TweenScale _tween = nameUiLabel.gameObject.GetComponent<TweenScale>();
            HKAudio.Play("Sound_UI_FocusTitle", 1.0f);
            nameUiLabel.gameObject.SetActive(true);
            if(_tween != null)
            {
                _tween.ResetToBeginning();
                _tween.PlayForward();
            }
        });
    }

    /// <summary>
    /// 清空界面上的所有内容
    /// </summary>
    public void ClearName()
    {
        foreach (UISprite item in backUiSprites)
        {
            item.gameObject.SetActive(false);
        }
        nameUiLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// UI上的跳过按钮
    /// </summary>
    public void Skip()
    {
        if(Trigger_T_FirstMonster.currentFirstMonster != null)
        {
            Trigger_T_FirstMonster.currentFirstMonster.Skip();
        }
    }

    /// <summary>
    /// 镜头界面是否打开
    /// </summary>
    public static bool IsOpen()
    {
        GameObject _CameraFocus = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.CameraFocus, false);
        // No window object from the manager means the window is not open; otherwise its own
        // activeSelf decides.
        if (_CameraFocus == null)
        {
            return false;
        }
        return _CameraFocus.activeSelf;
    }
}
