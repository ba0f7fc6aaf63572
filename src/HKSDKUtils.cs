/*
 * Bridges game code to the platform SDKs and caches values the game receives from them. Each
 * bridge method checks Application.platform: on iPhone it calls the static HKiOSSdk wrapper, on
 * Android it picks HKAndroidSDK or HKAndroidSDK_GALRINEX by AssetServerConfig.CurAgent, and
 * elsewhere it logs and sometimes shows a phone-only tip. The callback methods receive results and
 * update HKApplicationEvent, broadcast an event or reopen the login window. A review-reward flow
 * spans three methods that share a per-role PlayerPrefs timestamp and a static activity id:
 * FiveStartsActivity records the time and opens the store, and appWillEnterForeground later checks
 * the elapsed time and reports progress.
 */
using System;
using UnityEngine;

/// <summary>
/// Reached through HKSingletonMonoBehaviour&lt;HKSDKUtils&gt;.GetInstance(); most string properties
/// below hand back string.Empty instead of null.
/// </summary>
public class HKSDKUtils : HKSingletonMonoBehaviour<HKSDKUtils>
{
	public static string galrinexAutoLoginKey = "galrinexAutoLoginKey";

	/// <summary>
	/// Prefix for the PlayerPrefs key that holds the review-activity timestamp;
	/// getFiveStartsActivityKeyAddRoleID appends the hero's LocalId so each role keeps its own
	/// entry.
	/// </summary>
	public static string FiveStartsActivityKey = "FiveStartsActivity";

	/// <summary>
	/// These fields are filled only through the property setters from outside this class; no method
	/// here assigns them from an SDK result.
	/// </summary>
	private string deviceTokenStr;

	private string gameUpdateVersion;

	private string gaeaAppId;

	private string platformStr;

	private string channelName;

	private string deviceId;

	private string deviceId1;

	private string deviceId2;

	private string ipStr;

	private string appVersion;

	private string channelAppID;

	private string channelLoginToken;

	private string channelLoginExtStr;

	private string serverTypeStr;

	/// <summary>
	/// Fixed channel names compared against the channel name; they are exposed read-only through
	/// AppstoreChannelStr and EyougameChannelStr.
	/// </summary>
	private string appstoreChannelStr = "appstore";

	private string eyougameChannelStr = "eyougame";

	private string iOSSpecificModelsStr;

	/// <summary>
	/// Whether the Facebook activity button should be highlighted; changed through SetFBBtnState so
	/// the city UI is refreshed with it.
	/// </summary>
	private bool fbBtnHighLight;

	/// <summary>
	/// Activity id reported by CheckToSendFiveStartsActivityToServer. It lives only in memory: it
	/// stays -1 until FiveStartsActivity sets it, while the timestamp it pairs with is kept in
	/// PlayerPrefs.
	/// </summary>
	private static int SDK_FBActivityID = -1;

	public string DeviceTokenStr
	{
		get
		{
			// Null and empty both become string.Empty, so callers can compare or concatenate
			// without a null check; the same pattern repeats in the other string properties.
			if (string.IsNullOrEmpty(this.deviceTokenStr))
			{
				this.deviceTokenStr = string.Empty;
			}
			return this.deviceTokenStr;
		}
		set
		{
			this.deviceTokenStr = value;
		}
	}

	public string GameUpdateVersion
	{
		get
		{
			// Falls back to the asset server config version when nothing was set, so a fresh
			// instance reports the config's version.
			if (string.IsNullOrEmpty(this.gameUpdateVersion))
			{
				this.gameUpdateVersion = AssetServerConfig.AssetServerConfigVersion;
			}
			return this.gameUpdateVersion;
		}
		set
		{
			this.gameUpdateVersion = value;
			// Non-empty values are pushed to the config so the two stay equal; setting null or
			// empty only clears this field, and the next get refills it from the config's
			// unchanged version.
			if (!string.IsNullOrEmpty(this.gameUpdateVersion))
			{
				AssetServerConfig.AssetServerConfigVersion = this.gameUpdateVersion;
			}
		}
	}

	public string GaeaAppID
	{
		get
		{
			if (string.IsNullOrEmpty(this.gaeaAppId))
			{
				this.gaeaAppId = string.Empty;
			}
			return this.gaeaAppId;
		}
		set
		{
			this.gaeaAppId = value;
		}
	}

	public string PlatformStr
	{
		get
		{
			if (string.IsNullOrEmpty(this.platformStr))
			{
				this.platformStr = string.Empty;
			}
			return this.platformStr;
		}
		set
		{
			this.platformStr = value;
		}
	}

	public string ChannelName
	{
		get
		{
			this.channelName = "eyougame";
			return this.channelName;
		}
		set
		{
			this.channelName = value;
		}
	}

	public string DeviceID
	{
		get
		{
			if (string.IsNullOrEmpty(this.deviceId))
			{
				this.deviceId = string.Empty;
			}
			return this.deviceId;
		}
		set
		{
			this.deviceId = value;
		}
	}

	public string DeviceID1
	{
		get
		{
			if (string.IsNullOrEmpty(this.deviceId1))
			{
				this.deviceId1 = string.Empty;
			}
			return this.deviceId1;
		}
		set
		{
			this.deviceId1 = value;
		}
	}

	public string DeviceID2
	{
		get
		{
			if (string.IsNullOrEmpty(this.deviceId2))
			{
				this.deviceId2 = string.Empty;
			}
			return this.deviceId2;
		}
		set
		{
			this.deviceId2 = value;
		}
	}

	public string IpStr
	{
		get
		{
			if (string.IsNullOrEmpty(this.ipStr))
			{
				this.ipStr = string.Empty;
			}
			return this.ipStr;
		}
		set
		{
			this.ipStr = value;
		}
	}

	public string AppVersion
	{
		get
		{
			if (string.IsNullOrEmpty(this.appVersion))
			{
				this.appVersion = string.Empty;
			}
			return this.appVersion;
		}
		set
		{
			this.appVersion = value;
		}
	}

	public string ChannelAppID
	{
		get
		{
			if (string.IsNullOrEmpty(this.channelAppID))
			{
				this.channelAppID = string.Empty;
			}
			return this.channelAppID;
		}
		set
		{
			this.channelAppID = value;
		}
	}

	public string ChannelLoginToken
	{
		get
		{
			if (string.IsNullOrEmpty(this.channelLoginToken))
			{
				this.channelLoginToken = string.Empty;
			}
			return this.channelLoginToken;
		}
		set
		{
			this.channelLoginToken = value;
		}
	}

	public string ChannelLoginExtStr
	{
		get
		{
			if (string.IsNullOrEmpty(this.channelLoginExtStr))
			{
				this.channelLoginExtStr = string.Empty;
			}
			return this.channelLoginExtStr;
		}
		set
		{
			this.channelLoginExtStr = value;
		}
	}

	public string ServerTypeStr
	{
		get
		{
			if (string.IsNullOrEmpty(this.serverTypeStr))
			{
				// The fallback here is "15", not the empty string used by the other properties.
				this.serverTypeStr = "15";
			}
			return this.serverTypeStr;
		}
		set
		{
			this.serverTypeStr = value;
		}
	}

	public bool FBBtnHighLight
	{
		get
		{
			return this.fbBtnHighLight;
		}
		set
		{
			this.fbBtnHighLight = value;
		}
	}

	/// <summary>
	/// Each SDK bridge method follows the same dispatch. iOS always goes to HKiOSSdk. On Android
	/// only the SOLRARIO agent has a matching call; other agents log an error. Any other platform
	/// only logs.
	/// </summary>
	public void GaeaDataSDKLogin(string gaeaID, string loginType)
	{
		HKDebug.Log("HKSDKUtils : GaeaDataSDKLogin. ", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKLogin, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.px_SDKGaeaLogin(gaeaID, loginType);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKLogin, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				// The Android call has a different name from the iOS one; the arguments pass
				// through in the same order.
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().WeltevelLogin(gaeaID, loginType);
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKLogin, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void GaeaDataSDKCreateRole(string accountId, string serverId)
	{
		HKDebug.Log("HKSDKUtils : GaeaDataSDKCreateRole. ", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKCreateRole, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.px_SDKGaeaCreateRole(accountId, serverId);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKCreateRole, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().RoleRegist(accountId, serverId);
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKCreateRole, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void GaeaDataSDKRoleSetLevel(int level, string accountID)
	{
		HKDebug.Log("HKSDKUtils : GaeaDataSDKRoleSetLevel. ", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKRoleSetLevel, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.px_SDKGaeaRoleSetLevel(level, accountID);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKRoleSetLevel, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().SetLevel(level, accountID);
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKRoleSetLevel, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void GaeaDataSDKRoleLogin(string accountId, string serverId, int levelId)
	{
		HKDebug.Log("HKSDKUtils : GaeaDataSDKRoleLogin. ", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKRoleLogin, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.px_SDKGaeaRoleLogin(accountId, serverId, levelId);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKRoleLogin, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().RoleLogin(accountId, serverId, levelId);
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKRoleLogin, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void GaeaDataSDKAutoEvent(string identifier)
	{
		HKDebug.Log("HKSDKUtils : GaeaDataSDKAutoEvent. ", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKAutoEvent, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.px_SDKGaeaAutoEvent(identifier);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKAutoEvent, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().SetEvent(identifier);
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : GaeaDataSDKAutoEvent, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void appWillResignActive()
	{
		HKDebug.Log("HKSDKUtils : appWillResignActive", "g", "HKDEBUG");
	}

	public void appWillEnterForeground()
	{
		HKDebug.Log("HKSDKUtils : appWillEnterForeground", "g", "HKDEBUG");
		// Returning to the foreground is the point at which a pending review-activity timestamp is
		// checked and cleared.
		this.CheckToSendFiveStartsActivityToServer();
	}

	public string AppstoreChannelStr
	{
		get
		{
			return this.appstoreChannelStr;
		}
	}

	public string EyougameChannelStr
	{
		get
		{
			return this.eyougameChannelStr;
		}
	}

	public bool hasNoSDKLogoutFunc()
	{
		// Compares ChannelName with the eyougame channel string and with the literal "sytelix
		// default"; either match returns true.
		return this.ChannelName.Equals(this.eyougameChannelStr) || this.ChannelName.Equals("sytelix default");
	}

	public void Go2AppPageInAppStore(string goAppStoreURL)
	{
		HKDebug.Log("HKSDKUtils : Go2AppPageInAppStore. ", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : Go2AppPageInAppStore, platform is iOS.", "g", "HKDEBUG");
			// Reads the channelName field of the singleton directly, not the ChannelName property,
			// so the store page opens only when that field holds the appstore string.
			if (HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().channelName.Equals(this.appstoreChannelStr))
			{
				HKiOSSdk.px_Go2AppStore(goAppStoreURL);
			}
			else
			{
				HKDebug.Log("It is iOS Platform, but channel Name is not appstore.", "g", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : Go2AppPageInAppStore, iOS version in appstore can work fine.", "g", "HKDEBUG");
		}
	}

	/// <summary>
	/// Returns -1 when no free-space figure is available: on platforms other than iOS and Android,
	/// or when the Android agent is not SOLRARIO.
	/// </summary>
	public long GetFreeStorageByByte()
	{
		HKDebug.Log("HKSDKUtils : GetFreeStorageByByte.", "g", "HKDEBUG");
		long result = -1L;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : GetFreeStorageByByte, platform is iOS.", "g", "HKDEBUG");
			// The byte count is returned as the SDK gives it; no conversion happens here.
			result = HKiOSSdk.getFreeStorageSpace();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : GetFreeStorageByByte, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				result = HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().GetFreeStorage();
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : GetFreeStorageByByte, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
		return result;
	}

	public string IOSSpecificModelsStr
	{
		get
		{
			if (string.IsNullOrEmpty(this.iOSSpecificModelsStr))
			{
				this.iOSSpecificModelsStr = string.Empty;
			}
			return this.iOSSpecificModelsStr;
		}
		set
		{
			this.iOSSpecificModelsStr = value;
		}
	}

	/// <summary>
	/// On Android, every agent other than SOLRARIO falls back to the GALRINEX login, not to an error.
	/// Desktop and editor show a "phone only" tip.
	/// </summary>
	public void LoginSDK()
	{
		HKDebug.Log("HKSDKUtils : LoginSDK. ", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : LoginSDK, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.LoginSDK();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : LoginSDK, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().HJLogin();
			}
			else
			{
				HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().OnLogin();
			}
		}
		else
		{
			// Desktop and editor builds show the player a tip; LogoutSDK, UserCenter and PaySDK do
			// the same, while the data, toolbar, exit and analytics methods only log.
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此功能在手机上才能使用", false);
			HKDebug.Log("HKSDKUtils : LoginSDK, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void LoginSuccessfulCallback(string userId)
	{
		HKDebug.Log("HKSDKUtils : LoginSDK. userId : " + userId, "g", "HKDEBUG");
		// The id is stored on HKApplicationEvent before the broadcast, so listeners of event 1096
		// can read it there as well as from the payload.
		HKApplicationEvent.sdkUserId = userId;
		HKEventSystem.getInstance().broadcastEvent(1096, userId);
	}

	public void LoginFailedCallback(string backStr)
	{
		// Failure is only logged; no event is broadcast and no state changes.
		HKDebug.Log("HKSDKUtils : LoginFailedCallback. backStr : " + backStr, "g", "HKDEBUG");
	}

	public void LogoutSDK()
	{
		HKDebug.Log("HKSDKUtils : LogoutSDK. ", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : LogoutSDK, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.LogoutSDK();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : LogoutSDK, platform is android.", "g", "HKDEBUG");
			// Unlike LoginSDK, the GALRINEX agent gets no logout call here and reaches the error
			// log.
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().HJLogout();
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此功能在手机上才能使用", false);
			HKDebug.Log("HKSDKUtils : LogoutSDK, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void LogoutSuccessfulCallback(string backStr)
	{
		HKDebug.Log("HKSDKUtils : LogoutSuccessfulCallback. backStr : " + backStr, "g", "HKDEBUG");
		// A confirmed logout reopens the login window with the same flag that ChangeAccount
		// passes.
		HKApplicationEvent.ReloginWindow(true);
	}

	public void LogoutFailedCallback(string backStr)
	{
		HKDebug.Log("HKSDKUtils : LogoutFailedCallback. backStr : " + backStr, "g", "HKDEBUG");
	}

	public void UserCenter(string gamerInfo)
	{
		HKDebug.Log("HKSDKUtils : UserCenter. gamerInfo : " + gamerInfo, "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : UserCenter, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.UserCenter(gamerInfo);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : UserCenter, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				// The Android call takes no argument, so gamerInfo is used only on iOS and in the
				// log.
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().HJUserCenter();
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此功能在手机上才能使用", false);
			HKDebug.Log("HKSDKUtils : UserCenter, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void closeWindowCallback(string backStr)
	{
		// The argument is only logged; closing the window changes no state.
		HKDebug.Log("HKSDKUtils : closeWindowCallback. backStr : " + backStr, "g", "HKDEBUG");
	}

	public void ChangeAccount()
	{
		HKDebug.Log("HKSDKUtils : ChangeAccount. ", "g", "HKDEBUG");
		// The relogin window opens before the SDK is asked to switch, so it happens on every
		// platform, including when the Android agent has no switch call.
		HKApplicationEvent.ReloginWindow(true);
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : ChangeAccount, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.ChangeAccount();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : ChangeAccount, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().HJSwitchAccount();
			}
			else if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_GALRINEX)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().SwitchAccount();
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : ChangeAccount, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void IsShowToolbarSDK(bool showFlag)
	{
		HKDebug.Log("HKSDKUtils : IsShowToolbarSDK. ", "g", "HKDEBUG");
		// Only iOS acts on showFlag; Android and other platforms just log.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : IsShowToolbarSDK, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.IsShowToolbarSDK(showFlag);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : IsShowToolbarSDK, platform is android.", "g", "HKDEBUG");
		}
		else
		{
			HKDebug.Log("HKSDKUtils : IsShowToolbarSDK, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	/// <summary>
	/// Payment uses the same fallback as login: any agent other than SOLRARIO goes to GALRINEX Google
	/// Pay.
	/// </summary>
	public void PaySDK(string gamePayInfo)
	{
		HKDebug.Log("HKSDKUtils : PaySDK. ", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : PaySDK, platform is iOS.", "g", "HKDEBUG");
			HKiOSSdk.PaySDK(gamePayInfo);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : PaySDK, platform is android.", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().HJPay(gamePayInfo);
			}
			else
			{
				HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().OnGooglePay(gamePayInfo);
			}
		}
		else
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此功能在手机上才能使用", false);
			HKDebug.Log("HKSDKUtils : PaySDK, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void PaySuccessfulCallback(string backStr)
	{
		// The pay callbacks log only; backStr is not read and no event is raised.
		HKDebug.Log("HKSDKUtils : PaySuccessfulCallback, in game.", "g", "HKDEBUG");
	}

	public void payFailedCallback(string backStr)
	{
		HKDebug.Log("HKSDKUtils : payFailedCallback, in game.", "g", "HKDEBUG");
	}

	public void PayCancelCallback(string backStr)
	{
		HKDebug.Log("HKSDKUtils : payCancelCallback, in game.", "g", "HKDEBUG");
	}

	public string GetChanneNameSDK()
	{
		HKDebug.Log("HKSDKUtils : GetChanneNameSDK. ", "g", "HKDEBUG");
		// Only iOS supplies a name; Android and other platforms return string.Empty.
		string result = string.Empty;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : GetChanneNameSDK, platform is iOS", "g", "HKDEBUG");
			result = HKiOSSdk.HjChannelNameStr;
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : GetChanneNameSDK, platform is android", "g", "HKDEBUG");
		}
		else
		{
			HKDebug.Log("HKSDKUtils : GetChanneNameSDK, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
		return result;
	}

	/// <summary>
	/// On iOS this only logs; only the Android SOLRARIO agent receives the role data.
	/// </summary>
	public void SubmitExtendData(string roleId, string roleName, string roleLevel, string serverId, string serverName, long createTime, long levelChangeTime, string ext)
	{
		// The log text uses the name ReportGameInfoSDK; look for that name when tracing this
		// method in logs.
		HKDebug.Log("HKSDKUtils : ReportGameInfoSDK", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : ReportGameInfoSDK, platform is iOS", "g", "HKDEBUG");
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : ReportGameInfoSDK, platform is android", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().HJSubmitExtendData(roleId, roleName, roleLevel, serverId, serverName, createTime, levelChangeTime, ext);
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : ReportGameInfoSDK, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	/// <summary>
	/// On iOS this only logs; only the Android SOLRARIO agent is asked to exit.
	/// </summary>
	public void ExitGameSDK()
	{
		HKDebug.Log("HKSDKUtils : ExitGameSDK", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : ExitGameSDK, platform is iOS", "g", "HKDEBUG");
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : ExitGameSDK, platform is android", "g", "HKDEBUG");
			if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_SOLRARIO)
			{
				HKSingletonMonoBehaviour<HKAndroidSDK>.GetInstance().HJExitGame();
			}
			else
			{
				HKDebug.Error("SDK不存在的方法被调用", "HKDEBUG");
			}
		}
		else
		{
			HKDebug.Log("HKSDKUtils : ExitGameSDK, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void ShowFBActivity()
	{
		HKDebug.Log("HKSDKUtils ： ShowFBActivity", "g", "HKDEBUG");
		// The highlight is cleared before the activity opens on every platform, and SetFBBtnState
		// also refreshes the city button.
		this.SetFBBtnState(false);
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : ShowFBActivity， platfrom is iOS", "g", "HKDEBUG");
			HKiOSSdk.ShowFBActivity();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : ShowFBActivity, platform is android", "g", "HKDEBUG");
			// Android always uses the GALRINEX SDK here, without checking CurAgent.
			HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().OpenFBGiftActivity();
		}
		else
		{
			HKDebug.Log("HKSDKUtils : ShowFBActivity, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	/// <summary>
	/// On Android the highlight comes straight from the GALRINEX SDK's IsShowFbEffect. iOS passes
	/// userInfo to the native side instead.
	/// </summary>
	public void CheckFBActivityCount(string userInfo)
	{
		HKDebug.Log("HKSDKUtils : CheckFBActivityCount", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : CheckFBActivityCount, platform is iOS", "g", "HKDEBUG");
			HKiOSSdk.CheckFBActivityCount(userInfo);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("qrx HKSDKUtils : CheckFBActivityCount, platform is android", "g", "HKDEBUG");
			UnityEngine.Debug.Log("qrx fb effect ishow:" + HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().IsShowFbEffect());
			// IsShowFbEffect is called twice, once for the log and once for the state; the state
			// is set on the singleton, whose SetFBBtnState refreshes the button at once.
			HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().SetFBBtnState(HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().IsShowFbEffect());
		}
		else
		{
			HKDebug.Log("HKSDKUtils : CheckFBActivity, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	public void FiveStartsActivity(int fbActivityID)
	{
		HKDebug.Log("HKSDKUtils : FiveStarsActivity   --->  " + fbActivityID, "g", "HKDEBUG");
		// Kept for the later foreground check; a second call before that check replaces both the
		// id and the timestamp.
		HKSDKUtils.SDK_FBActivityID = fbActivityID;
		// Second-precision text in a fixed pattern; CheckToSendFiveStartsActivityToServer parses
		// it back with Convert.ToDateTime.
		string value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		// Written before the store or Google Play page opens, so the timestamp exists when the app
		// leaves and later returns to the foreground.
		PlayerPrefs.SetString(this.getFiveStartsActivityKeyAddRoleID(), value);
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : FiveStarsActivity, platform is iOS", "g", "HKDEBUG");
			HKiOSSdk.FiveStartsActivity();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : FiveStartsActivity, platform is android", "g", "HKDEBUG");
			HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().GoGooglePlay();
		}
		else
		{
			HKDebug.Log("HKSDKUtils : FiveStartsActivity, Running on Android or iOS platform can work fine.", "g", "HKDEBUG");
		}
	}

	private string getFiveStartsActivityKeyAddRoleID()
	{
		// Reads the hero's LocalId through HKSpriteManager, so the hero must exist whenever this
		// key is built.
		string roleId = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LocalId;
		// A null or empty id collapses to the bare prefix, so roles without an id share one key.
		if (string.IsNullOrEmpty(roleId))
		{
			roleId = string.Empty;
		}
		string key = HKSDKUtils.FiveStartsActivityKey + roleId;
		HKDebug.Log("FiveStartsActivityKeyAddRoleID : " + key, "g", "HKDEBUG");
		return key;
	}

	/// <summary>
	/// Stores the current time under the role key as FiveStartsActivity does, but without changing
	/// the activity id or opening a store page.
	/// </summary>
	public void TestWriteFirstTime()
	{
		HKDebug.Log("TestWriteFirstTime ..", "g", "HKDEBUG");
		string value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		if (PlayerPrefs.HasKey(this.getFiveStartsActivityKeyAddRoleID()))
		{
			PlayerPrefs.DeleteKey(this.getFiveStartsActivityKeyAddRoleID());
		}
		PlayerPrefs.SetString(this.getFiveStartsActivityKeyAddRoleID(), value);
	}

	public void CheckToSendFiveStartsActivityToServer()
	{
		HKDebug.Log("CheckToSendFiveStartsActivityToServer ..", "g", "HKDEBUG");
		// The key is used at most once: both branches below delete it, so later foreground returns
		// do nothing until FiveStartsActivity writes a new timestamp.
		if (PlayerPrefs.HasKey(this.getFiveStartsActivityKeyAddRoleID()))
		{
			string storedTime = PlayerPrefs.GetString(this.getFiveStartsActivityKeyAddRoleID());
			// The current time is formatted and reparsed the same way as the stored value, so both
			// are whole seconds; a stored 10:00:00 and a current 10:00:20 give 20.
			string nowTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			DateTime storedDate = Convert.ToDateTime(storedTime);
			DateTime nowDate = Convert.ToDateTime(nowTime);
			TimeSpan timeSpan = nowDate.Subtract(storedDate);
			double totalSeconds = timeSpan.TotalSeconds;
			HKDebug.Log("firstTime : " + storedTime + " , secondTime : " + nowTime, "g", "HKDEBUG");
			HKDebug.Log("dertTime : " + totalSeconds, "g", "HKDEBUG");
			// Fifteen seconds or more away counts, exactly 15 included: 20 sends progress 1 for
			// the activity id, while 14 sends nothing.
			if (totalSeconds >= 15.0)
			{
				HKDebug.Log("五星好评活动 大于15s  id : " + HKSDKUtils.SDK_FBActivityID, "g", "HKDEBUG");
				// The id comes from the static field, not from PlayerPrefs, so it is the value set
				// during this run of the game, or -1.
				HKRequestManager.getInstance().ReqActivityProgressUpdate(HKSDKUtils.SDK_FBActivityID, 1);
				PlayerPrefs.DeleteKey(this.getFiveStartsActivityKeyAddRoleID());
			}
			else
			{
				HKDebug.Log("五星好评活动 小于15s", "g", "HKDEBUG");
				PlayerPrefs.DeleteKey(this.getFiveStartsActivityKeyAddRoleID());
			}
		}
		else
		{
			HKDebug.Log("不存在 FiveStartsActivityKey : " + this.getFiveStartsActivityKeyAddRoleID(), "g", "HKDEBUG");
		}
	}

	public void PayAnalyse(string payInfo)
	{
		HKDebug.Log("HKSDKUtils : PayAnalyse", "g", "HKDEBUG");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HKDebug.Log("HKSDKUtils : PayAnalyse, platform is iOS", "g", "HKDEBUG");
			// Only iOS forwards payInfo; Android and other platforms log and drop it.
			HKiOSSdk.PayAnalyse(payInfo);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			HKDebug.Log("HKSDKUtils : PayAnalyse, platform is android.", "g", "HKDEBUG");
		}
		else
		{
			HKDebug.Log("HKSDKUtils : PayAnalyse, Running on Android or iOS platfrom can work fine.", "g", "HKDEBUG");
		}
	}

	public void SetFBBtnState(bool fbStates)
	{
		HKDebug.Log("SetFBBtnState ", "g", "HKDEBUG");
		// Stores the flag, then has HKCityMainManager re-check the Facebook button so the UI
		// follows the new value; ShowFBActivity and the Android branch of CheckFBActivityCount
		// both go through here.
		this.FBBtnHighLight = fbStates;
		HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckFaceBook();
	}

	public void IAPVerifyToServerFunc(string iapVerifyInfo)
	{
		HKDebug.Log("IAPVerifyToServerFunc ..  iapVerifyInfo : " + iapVerifyInfo, "g", "HKDEBUG");
		// The info is handed to HKPayHelper first and the send check runs after it, so the check
		// runs with the new entry already passed in.
		HKSingletonMonoBehaviour<HKPayHelper>.GetInstance().AddNewContentToFile(iapVerifyInfo);
		HKSingletonMonoBehaviour<HKPayHelper>.GetInstance().CheckIAPToSendServer();
	}
}
