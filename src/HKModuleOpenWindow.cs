/*
 * Popup that tells the player one or two modules have opened. ShowTipData looks up each module's
 * icon and localized name through HKModuleOpenManager and fills the first slot. It shows the
 * second slot only when a second type is given, then lays out the grid again. Opening plays the
 * menu window's module-open effect. A click or press on the mask closes the window, lifts the ban
 * on the joystick panel and broadcasts event 1095.
 */
using UnityEngine;
/// <summary>
/// 模块开启提醒界面
/// </summary>
public class HKModuleOpenWindow : HKUIWindowBase
{
    public UISprite mask_sp;
    public UIGrid grid;

    public GameObject tipGo1;
    public UISprite icon1;
    public UILabel funLabel1;

    public GameObject tipGo2;
    public UISprite icon2;
    public UILabel funLabel2;

    private void Awake()
    {
        UIEventListener.Get(mask_sp.gameObject).onClick += OnWinClose;
        // Press-down closes as well as click, so the popup goes away on the first touch rather
        // than on release.
        UIEventListener.Get(mask_sp.gameObject).onPress += OnPress;
    }

    public void ShowTipData(HKModuleDefine.moduleType _moduleType1, HKModuleDefine.moduleType _moduleType2 = HKModuleDefine.moduleType.None)
    {
        Table_ModuleOpenModel model = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(_moduleType1);

        HKIconManager.SetImage(icon1, HKAtlasDefine.CITY_ICON, model.model_icon);
        // NGUI color tags: each [-] closes one color, so the module name is shown in the inner
        // color and the rest in the outer one.
        funLabel1.text = string.Format("[5e7479]恭喜您,开启了[77e8ef]{0}[-][-]", model.model_name_i18n);
        if (_moduleType2 == HKModuleDefine.moduleType.None)
        {
            tipGo2.SetActive(false);
        }
        else
        {
            tipGo2.SetActive(true);
            model = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(_moduleType2);
            HKIconManager.SetImage(icon2, HKAtlasDefine.CITY_ICON, model.model_icon);
            funLabel2.text = string.Format("[5e7479]恭喜您,开启了[77e8ef]{0}[-][-]", model.model_name_i18n);
        }

        // Lays the children out again after tipGo2 has been switched on or off.
        grid.Reposition();
    }

    public override void OnOpen()
    {
        base.OnOpen();
        HKMenuWindow _menuUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKMenuWindow>(HKUIDefine.WindowType.MenuWindow, false);
        _menuUI.ShowModuleOpenEffect();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    void OnWinClose(GameObject go)
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ModuleOpenWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);//开启主城摇杆
        HKEventSystem.getInstance().broadcastEvent(1095);//显示主城功能按钮
    }

    void OnPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            OnWinClose(go);
        }
    }

}
