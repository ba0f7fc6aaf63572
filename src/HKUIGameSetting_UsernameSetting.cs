/*
 * Button handlers for the settings window: quit the app, return to hero selection, log only for
 * the questionnaire, or switch accounts through HKSDKUtils.
 */
using UnityEngine;
public class HKUIGameSetting_UsernameSetting : HKUIWindowBase {
	public void QuitGame()
	{
		Application.Quit();
	}
	
	public void ReturnSelect()
	{
		// showTipModules is cleared before hero reselection starts.
		HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().showTipModules.Clear();
		HKApplicationEvent.ReSelectedHero();
	}
	
	public void Questionnaire()
	{
		HKDebug.Log("问卷调查接口", "g", "HKDEBUG");
	}
	
	public void ChangeAccount()
	{
		HKDebug.Log("切换账号按钮被点击", "g", "HKDEBUG");
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChangeAccount();
	}
}
