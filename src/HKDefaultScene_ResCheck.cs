/*
 * Runs a resource check for the main city and shows its progress in the city recheck window. Init
 * opens the window, shows its bar and text, and starts HKResCheckManager with StartResCheckBack as
 * the callback. At the rebuild-finished stage, ProgressFinish writes a download marker, reports a
 * stage event, closes the window and broadcasts the guide dialog event. As in the startup check,
 * Update shows a no-network dialog until the download stage ends, and the dialog either quits or
 * reruns the check.
 */
using UnityEngine;

public class HKDefaultScene_ResCheck : HKSingletonMonoBehaviour<HKDefaultScene_ResCheck>
{
	private HKCityRescheckWindow checkWindow;

	private bool isUseAutoUpdateAndAssetbundle = true;

	private bool httpNetCheackIsActive = true;

	/// <summary>
	/// Empty: nothing happens until Init is called.
	/// </summary>
	private void Start()
	{
	}

	public void Init()
	{
		// The bar and info label are turned on right after opening, before the first progress
		// callback.
		checkWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKCityRescheckWindow>(HKUIDefine.WindowType.CityRecheckWindow, false);
		checkWindow.ProgressBar.gameObject.SetActive(true);
		checkWindow.Info.gameObject.SetActive(true);
		if (isUseAutoUpdateAndAssetbundle)
		{
			HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().StartResCheck(StartResCheckBack);
		}
		else
		{
			HKDebug.Error("此版本未开启自动更新为测试版本，不能正式发布", "HKDEBUG");
			ProgressFinish();
		}
	}

	private void StartResCheckBack(ResCheckStage _type, float _progress, string _info)
	{
		HKDebug.Log("_info = " + _info + "  Progress = " + _progress, "g", "HKDEBUG");
		checkWindow.ProgressBar.value = _progress;
		checkWindow.Info.text = _info;
		// After these stages a lost connection no longer raises the dialog.
		if (_type == ResCheckStage.DesCompressAsset || _type == ResCheckStage.DownloadDone)
		{
			httpNetCheackIsActive = false;
		}
		if (_type == ResCheckStage.ResRebuildFinish)
		{
			ProgressFinish();
		}
	}

	private void Update()
	{
		if (httpNetCheackIsActive && Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowNoNetTips();
		}
	}

	/// <summary>
	/// The flag is cleared so that Update opens only one dialog per outage.
	/// </summary>
	public void ShowNoNetTips()
	{
		HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(NoNetCallback, "当前网络极不稳定，请您检查网络环境后重试！", null, "重试", "退出", NGUIText.Alignment.Center);
		httpNetCheackIsActive = false;
	}

	/// <summary>
	/// True quits the app; false turns the network watch back on and restarts the whole check.
	/// </summary>
	private void NoNetCallback(bool isYes, object param)
	{
		if (isYes)
		{
			HKDebug.Log("游戏因无网络而退出", "g", "HKDEBUG");
			Application.Quit();
		}
		else
		{
			httpNetCheackIsActive = true;
			HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().StartResCheck(StartResCheckBack);
		}
	}

	/// <summary>
	/// Writes the validation marker file before closing the window, then broadcasts the guide
	/// event.
	/// </summary>
	private void ProgressFinish()
	{
		HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().WriteSceneAssetBundleDownloadValidate("/SceneAssetBundleDownloadValidate.szw", "SceneAssetBundleDownloadValidateFinished");
		HKToolsUtil.GaeaStageEvent("Download-MainCity-End");
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CityRecheckWindow, true);
		HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.GUIDEDIALOGTYPE, true);
	}

	/// <summary>
	/// Stops the bar animation and sets the bar to full; unlike the startup check, it loads no
	/// scene.
	/// </summary>
	public void GameDataInitCallBack()
	{
		CancelInvoke("FakeAutoUpdate");
		checkWindow.ProgressBar.value = 1f;
	}

	private void loadScene()
	{
	}

	/// <summary>
	/// Adds a random 0.01 to 0.9 to the bar and resets it to 0 once it reaches 1. Without a window
	/// it cancels its own repeat.
	/// </summary>
	private void FakeAutoUpdate()
	{
		if (null != checkWindow)
		{
			checkWindow.Info.text = HKI18NDefine.Translate_1;
			if (checkWindow.ProgressBar.value < 1f)
			{
				float _randomV = UnityEngine.Random.Range(0.01f, 0.9f);
				_randomV = ((!(_randomV == 0.05f)) ? _randomV : 1f);
				checkWindow.ProgressBar.value += _randomV;
			}
			else
			{
				checkWindow.ProgressBar.value = 0f;
			}
		}
		else
		{
			CancelInvoke("FakeAutoUpdate");
		}
	}
}
