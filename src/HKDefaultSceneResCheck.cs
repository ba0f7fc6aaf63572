/*
 * Drives the startup resource check and then hands off to the login scene. Start opens the process
 * UI root and the check window; Init then starts the check through HKResCheckManager, whose
 * callback updates the window and, at the rebuild-finished stage, runs ProgressFinish.
 * ProgressFinish sets up the game systems, starts a looping progress animation and starts
 * HKGameDataInit; GameDataInitCallBack then stops the animation and loads the login scene. Update
 * watches network reachability until the download stage ends, and the no-network dialog either
 * quits or restarts the check.
 */
using UnityEngine;

public class HKDefaultSceneResCheck : HKSingletonMonoBehaviour<HKDefaultSceneResCheck>
{
	public bool isOpenNineDownload = true;

	/// <summary>
	/// Set in DefaultStart and again in Init; the callbacks and FakeAutoUpdate write progress and
	/// text into it.
	/// </summary>
	private HKResouseCheckWindow checkWindow;

	private bool isUseAutoUpdateAndAssetbundle = true;

	/// <summary>
	/// While true, Update tests reachability every frame. It is cleared when the dialog opens and
	/// once downloading is over, so the prompt shows once per outage and not after download.
	/// </summary>
	private bool httpNetCheackIsActive = true;

	private void Start()
	{
		DefaultStart();
	}

	private void DefaultStart()
	{
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.ProcessUI, true);
		checkWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKResouseCheckWindow>(HKUIDefine.WindowType.ResouseCheckWindow, false);
	}

	/// <summary>
	/// Reopens the same root and window as DefaultStart before starting the check, so checkWindow
	/// refers to the window from this call.
	/// </summary>
	public void Init()
	{
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.ProcessUI, true);
		checkWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKResouseCheckWindow>(HKUIDefine.WindowType.ResouseCheckWindow, false);
		if (isUseAutoUpdateAndAssetbundle)
		{
			HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().StartResCheck(StartResCheckBack);
		}
		else
		{
			// With auto update off, the check is skipped and setup runs at once.
			HKDebug.Error("此版本未开启自动更新为测试版本，不能正式发布", "HKDEBUG");
			ProgressFinish();
		}
	}

	/// <summary>
	/// Progress and stage come from HKResCheckManager; the bar value is copied as given, with no
	/// clamping.
	/// </summary>
	private void StartResCheckBack(ResCheckStage _type, float _progress, string _info)
	{
		HKDebug.Log("_info = " + _info + "  Progress = " + _progress, "g", "HKDEBUG");
		checkWindow.progressbar.value = _progress;
		checkWindow.lable.text = _info;
		// Past these stages the network is no longer needed, so later outages raise no dialog.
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
	/// Clearing the flag after opening the dialog stops Update from reopening it on every frame.
	/// </summary>
	public void ShowNoNetTips()
	{
		HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(NoNetCallback, "当前网络极不稳定，请您检查网络环境后重试！", null, "重试", "退出", NGUIText.Alignment.Center);
		httpNetCheackIsActive = false;
	}

	/// <summary>
	/// A true answer quits. Any other answer re-arms the network watch and runs the whole resource
	/// check again from the start.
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
	/// Order matters: hot fix, event system, factories and message definitions are set up before
	/// config bundles load and HKGameDataInit starts. The bar animation runs until
	/// GameDataInitCallBack cancels it.
	/// </summary>
	private void ProgressFinish()
	{
		HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().InitHotFixEvn();
		HKEventSystem.getInstance().init();
		HKSingletonMonoBehaviour<HKSpellFactory>.GetInstance().init();
		HKSingletonMonoBehaviour<HKMonsterFactory>.GetInstance().init();
		HKMsgPressDefine.getInstance().init();
		// Repeats every six frame-times, measured at the moment of the call; at 60 fps that is
		// about every 0.1 s.
		InvokeRepeating("FakeAutoUpdate", Time.deltaTime, Time.deltaTime * 6f);
		HKResLoad.GetInstance().LoadAssetBundleByOneAssetBundle("AssetGuanQiaConfig");
		HKResLoad.GetInstance().LoadAssetBundleByOneAssetBundle("AssetSpell");
		HKSingletonMonoBehaviour<HKGameDataInit>.GetInstance().Init(delegate
		{
			HKDebug.Log("在HKGameDataInit 所有方法执行完成后才能调用GameDataInitCallBack加载登录场景", "g", "HKDEBUG");
		});
	}

	/// <summary>
	/// Ends the fake animation, fills the bar and goes on to the login scene.
	/// </summary>
	public void GameDataInitCallBack()
	{
		CancelInvoke("FakeAutoUpdate");
		checkWindow.progressbar.value = 1f;
		loadScene();
	}

	private void loadScene()
	{
		// An existing CGShowState value is overwritten with the CancelOnInput name; a missing key
		// only logs an error.
		if (PlayerPrefs.HasKey("CGShowState"))
		{
			PlayerPrefs.SetString("CGShowState", FullScreenMovieControlMode.CancelOnInput.ToString());
		}
		else
		{
			HKDebug.Error("CG setting is error", "HKDEBUG");
		}
		HKResLoad.GetInstance().Load("SytelixAntiCheatManager", true, AssetBundleType.Prefab, string.Empty, true);
		HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().nextSceneName = "HKScene_Login";
		HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByNextSceneName(false);
	}

	/// <summary>
	/// Each tick adds a random step of 0.01 to 0.9. Once the value reaches 1 it drops back to 0, so
	/// the bar loops: 0.7 plus 0.5 gives 1.2, and the next tick resets it to 0. If the window is
	/// gone, the repeat cancels itself.
	/// </summary>
	private void FakeAutoUpdate()
	{
		if (null != checkWindow)
		{
			checkWindow.lable.text = HKI18NDefine.Translate_1;
			if (checkWindow.progressbar.value < 1f)
			{
				float _randomV = UnityEngine.Random.Range(0.01f, 0.9f);
				_randomV = ((!(_randomV == 0.05f)) ? _randomV : 1f);
				checkWindow.progressbar.value += _randomV;
			}
			else
			{
				checkWindow.progressbar.value = 0f;
			}
		}
		else
		{
			CancelInvoke("FakeAutoUpdate");
		}
	}
}
