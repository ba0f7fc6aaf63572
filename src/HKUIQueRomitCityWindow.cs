/*
 * Shows the current room level from QueRomitManager's map and the hero's dice count. Its buttons
 * enter the scene, buy dice, or close it and open the PVE group of JingJiChangWindow.
 */
using UnityEngine;

public class HKUIQueRomitCityWindow : HKUIWindowBase,HKGuideCommpant { 

    public void OnReturnButton()
    {
		// The module row is fetched before anything else; its localized name becomes the title of
		// the PVE group.
		Table_ModuleOpenModel model = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.TanXian);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.QueromitCityWindow);
		JingJiChangWindow JingJiChangWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
		JingJiChangWindow.ShowGroup(JingJiChangWindow.GroupStyle.Pve, model.model_name_i18n);
		JingJiChangWindow.SetShop(HKUIDefine.WindowType.ShopWindow);
    }

    public void OnBuyDice() {
        // The callback's argument is ignored; the labels are refreshed once the purchase dialog
        // calls back.
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI(i => {
            OnUpdateInfo();
        }, HKBuySpConfirmUI.styleTypeDefine.Dice);
    }

    public void OnEnterButton()
    {
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().OnEnterScene();                
    }

    public override void OnOpen()
    {
        // Registers with the guide manager under the window's full type name before filling the
        // labels.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, this.GetType().FullName);

        OnUpdateInfo();
    }

    public override void OnUpdateInfo()
    {
        // Without a map, the method returns early and the labels keep their previous values.
        if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map == null)
        {
            return;
        }
        CurrentLevel.SetValue(HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentRoomLevel.ToString());

        DiceNum.SetValue(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.queromitDiceTimes.ToString());
    }

    public HKUIKeyValueUnit CurrentLevel;

    public HKUIKeyValueUnit DiceNum;





    public void GuideProgress(HKGuideBaseData _baseData)
    {
        
    }

    public void GuideClear()
    {
        
    }
}
