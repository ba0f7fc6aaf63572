/*
 * Shows the icon and localized description of the buff found by QueRomitManager.BuffId and
 * argument 1, and closes itself when no such buff data exists.
 */
using UnityEngine;

public class HKUIQueRomitFinishWindow : HKUIWindowBase {

    public UISprite BuffIcon;

    public UILabel Des;

    public override void OnOpen()
    {
        base.OnOpen();

        OnUpdateInfo();
    }

    public override void OnUpdateInfo()
    {
        HKBuffData data = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(QueRomitManager.BuffId,1);

        if (data == null)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.QueRomitFinishWindow);
            return;
        }

        BuffIcon.spriteName = data.buff_icon;

        Des.text = data.buff_des_i18n;
          
    }


    public void OnReturn()
    {
        // Returning closes this window and then asks QueRomitManager to quit the scene.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.QueRomitFinishWindow);
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().QuitScene();
    }
	

}
