/*
 * Bridges the game and native iOS code in both directions. Static methods go outward: login,
 * logout, payment, account and activity calls go through HJSDKConnector, which is
 * platform-guarded, while the px_ methods, getFreeStorageSpace and px_Go2AppStore call their own
 * externs directly. Public instance methods that take one string act as inbound entry points from
 * native code; most store the value on the HKSDKUtils singleton or forward it there. A PlayerPrefs
 * auto-login flag ties the flows together: a successful login sets it to 1, ChangeAccount sets it
 * to 0, and LoginSDK reads it to choose between login and logout.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

using LitJson;

public class HKiOSSdk : MonoBehaviour
{
	public bool isTestBugly = false;

	[DllImport ("__Internal", EntryPoint="SDKGaeaPlatformLogin")]
	private static extern void SDKGaeaPlatformLogin(string gaeaID, string loginType);

	[DllImport ("__Internal", EntryPoint="SDKGaeaRoleCreate")]
	private static extern void SDKGaeaRoleCreate(string accountID, string serverID);

	[DllImport ("__Internal", EntryPoint="SDKGaeaRoleSetLevel")]
	private static extern void SDKGaeaRoleSetLevel(int level, string accountID);

	[DllImport ("__Internal", EntryPoint="SDKGaeaRoleLogin")]
	private static extern void SDKGaeaRoleLogin(string accountID, string serverID, int levelID);

	[DllImport ("__Internal", EntryPoint="SDKGaeaAutoEvent")]
	private static extern void SDKGaeaAutoEvent(string identifier);

	[DllImport ("__Internal", EntryPoint="GetFreeStorage")]
	private static extern long GetFreeStorage();

	[DllImport ("__Internal", EntryPoint="Go2Appstore")]
	private static extern void Go2Appstore(string goAppstoreURL);

	/// <summary>
	/// Read only once, in Start, so changing it afterwards has no effect on whether Bugly is set
	/// up.
	/// </summary>
	public bool isUseBugly = true;

	//objectName 相当于id，SendMessage方法的第一个参数调用游戏物体
	//SendMessage方法的第二个参数表示回调的方法名
	private static String SendBackObject = "HKUI Root(2D)";

	/// <summary>
	/// Holds this default until LoginSuccessfulCallback overwrites it with the "channelName" value
	/// from the login result.
	/// </summary>
	public static string HjChannelNameStr = "iOSDefault_HJChannelName";


	// Use this for initialization
	void Start ()
	{	


		// This runs once when the component starts. The exception handler is enabled only after
		// InitWithAppId has been called.
		if (isUseBugly) {
			BuglyAgent.ConfigDebugMode (false);
			BuglyAgent.InitWithAppId ("YOUR_BUGLY_APP_ID");
			BuglyAgent.EnableExceptionHandler ();
		}
	}
	
	public void getDeviceTokenFromOC (string deviceToken)
	{
	
		// Each call overwrites the token previously stored on the singleton.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceTokenStr = deviceToken;
		HKDebug.Log ("HKiOSSdk : getDeviceTokenFromOC , deviceToken : " + deviceToken);

	}


	public void getGameUpdateVersionFromOC(string gameUpdateVersion)
	{
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GameUpdateVersion = gameUpdateVersion;
		HKDebug.Log ("HKiOSSdk : getGameUpdateVersionFromOC, gameUpdateVersion :  " + gameUpdateVersion);
	}

	public void getiOSSpecificModels(string deviceModelStr)
	{
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().IOSSpecificModelsStr = deviceModelStr;
		HKDebug.Log ("HKiOSSdk : getiOSSpecificModels, deviceModelStr : " + deviceModelStr);


	}


	public void getServersForGaeaData(string serverGaeaData)
	{	
		//  所需参数：$gaeaAppID_$platform_$channelName_$deviceID_$deviceID1_$deviceID2_$ip_$appVersion
		HKDebug.Log ("HKiOSSdk : getServersForGaeaData , serverGaeaData : " + serverGaeaData);
		String tempServerGaeaData = serverGaeaData;
		// The fields are taken by position after splitting on '_': index 0 is the app ID and index
		// 7 is the app version. For example, "a_b_c_d_e_f_g_h" gives GaeaAppID "a" and AppVersion
		// "h". A value containing '_' shifts every later field, and parts beyond the eighth are
		// ignored. With fewer than eight parts, an IndexOutOfRangeException is thrown partway,
		// after the earlier fields are already assigned.
		String[] serverGaeaDataArr = tempServerGaeaData.Split ('_');
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GaeaAppID = serverGaeaDataArr [0];
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().PlatformStr = serverGaeaDataArr [1];
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelName = serverGaeaDataArr [2];
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceID = serverGaeaDataArr [3];
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceID1 = serverGaeaDataArr [4];
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceID2 = serverGaeaDataArr [5];
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().IpStr = serverGaeaDataArr [6];
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().AppVersion = serverGaeaDataArr [7];
		HKDebug.Log ("HKiOSSdk : getServersForGaeaData , appID : " + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GaeaAppID);
		HKDebug.Log ("HKiOSSdk : getServersForGaeaData , platformStr : " + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().PlatformStr);
		HKDebug.Log ("HKiOSSdk : getServersForGaeaData , channelName : " + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelName);
		HKDebug.Log ("HKiOSSdk : getServersForGaeaData , deviceID : " + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceID);
		HKDebug.Log ("HKiOSSdk : getServersForGaeaData , deviceID1 : " + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceID1);
		HKDebug.Log ("HKiOSSdk : getServersForGaeaData , deviceID2 : " + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceID2);
		HKDebug.Log ("HKiOSSdk : getServersForGaeaData , ipStr : " + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().IpStr);
		HKDebug.Log ("HKiOSSdk : getServersForGaeaData , appVersion : " + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().AppVersion);
	}


	/**
	 * @ 操作gaea接口
	 */

	// login   
	public static void px_SDKGaeaLogin(string gaeaId, string loginType)
	{
		HKDebug.Log ("HKiOSSdk : px_SDKGaeaLogin , gaeaID :【 " + gaeaId + " 】,  loginType : 【 " + loginType + " 】");
		// There is no platform check here, so this and the other px_ methods only work in an iOS
		// build where the native symbols are linked.
		SDKGaeaPlatformLogin (gaeaId, loginType);
	}

	//  角色生成
	public static void px_SDKGaeaCreateRole(string accountId, string serverId)
	{
		HKDebug.Log ("HKiOSSdk : px_SDKGaeaCreateRole , accountId :【  " + accountId + " 】,  serverId :【  " + serverId + " 】");
		SDKGaeaRoleCreate (accountId, serverId);
	}

	// 角色等级
	public static void px_SDKGaeaRoleSetLevel(int level, string accountID)
	{
		HKDebug.Log ("HKiOSSdk : px_SDKGaeaRoleSetLevel , level :[ " + level + " ], accountID :[ " + accountID + " ]");
		SDKGaeaRoleSetLevel (level, accountID);
	}

	// 角色登录
	public static void px_SDKGaeaRoleLogin(string accountId, string serverId, int levelId)
	{
		HKDebug.Log ("HKiOSSdk : px_SDKGaeaRoleLogin , accountId : 【 " + accountId + " 】,  serverId  :【 " + serverId + " 】,  levelId : 【 " + levelId + "】");
		SDKGaeaRoleLogin (accountId, serverId, levelId);
	}


	// 统计开关
	public static void px_SDKGaeaAutoEvent(string identifier)
	{
		HKDebug.Log ("HKiOSSdk : px_SDKGaeaAutoEvent , identifier : [ " + identifier + " ]");
		SDKGaeaAutoEvent (identifier);
	}

	/**
	 * 
	 * 服务器类型
	 */
	public  void getServerTypeFromOC(string serverType)
	{
		// Stored as given, and overwritten on each call.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ServerTypeStr = serverType;
		HKDebug.Log("HKiOSSdk : getServerTypeFromOC , serverType : " + serverType);
	}



	/*
	 *  获取iOS系统可用容量
	 */
	public static long getFreeStorageSpace()
	{
		HKDebug.Log ("HKiOSSdk : getFreeStoreSpaceL.");
		long freeStorageSpace = -1;
		// The -1 is always replaced before the return, so the caller gets the native value as-is.
		freeStorageSpace = GetFreeStorage ();
		return freeStorageSpace;
	}

	/*
	 * 跳转接入应用评论接口
	 */
	public static void px_Go2AppStore(string goAppstoreURL){
		
		HKDebug.Log("HKiOSSdk : Go2AppStore");
		// This extern is called directly, without the IPhonePlayer guard used in HJSDKConnector.
		Go2Appstore (goAppstoreURL);

	}


	/*
	 * APP生命周期
	 */
	public void appWillResignActive(){
		
		HKDebug.Log ("HKiOSSdk : appWillResignActive"); 
		// Both lifecycle notifications only log and then hand off to the singleton.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().appWillResignActive ();
	}

	public void appWillEnterForeground(){
	
		HKDebug.Log ("HKiOSSdk : appWillEnterForeground"); 
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().appWillEnterForeground();
	}

	/*
	 *  登录
	 */
	public static void LoginSDK()
	{
		HKDebug.Log ("HKiOSSdk : LoginSDK");

		// Key missing or 1 calls login, 0 calls logout, and any other stored value does nothing.
		// For example, after ChangeAccount stores 0, the next LoginSDK logs out instead of logging
		// in.
		if (PlayerPrefs.HasKey (HKSDKUtils.galrinexAutoLoginKey)) {

			if (PlayerPrefs.GetInt (HKSDKUtils.galrinexAutoLoginKey) == 1) {

				HJSDKConnector.hkHJ_Login();

			} else if (PlayerPrefs.GetInt (HKSDKUtils.galrinexAutoLoginKey) == 0) {
			
				HJSDKConnector.hkHJ_Logout ();	

			}
		} else {
		
			HJSDKConnector.hkHJ_Login();
		}

	}
	
	//登录成功回调
	//格式： userId, sessionId, extStr, channelAppID, appID, channel, channelName 
	public  void LoginSuccessfulCallback(string backStr)
	{
		// The toolbar is shown before the result is parsed, so it stays visible even if parsing
		// below throws.
		IsShowToolbarSDK(true);//显示悬浮窗口 

		HKDebug.Log("HKiOSSdk : LoginSuccessfulCallback");


		// The keys userId, sessionId, extStr, channelAppID and channelName are read. A missing key
		// or a non-string value throws here, before any singleton field or the auto-login flag is
		// written.
		JsonData jd = JsonMapper.ToObject(backStr);
		string userId = (string)jd["userId"]; //字段名
		string wagsSessionID = (string)jd["sessionId"];
		string extStr =    (string)jd["extStr"];
		string channelAppIDStr =   (string)jd["channelAppID"];
		//下面字段是 SDK1.0.8 中做的修改 为了做统计而添加
		HjChannelNameStr =   (string)jd["channelName"];


		// The SDK's sessionId is stored as the channel login token.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelLoginToken = wagsSessionID;
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelLoginExtStr = extStr;
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelAppID = channelAppIDStr;

		HKDebug.Log ("---- userId : " + userId + "  loginExt : " + HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelLoginExtStr  +  "  channelAppID : "  +  HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelAppID + "  channelName : " + HjChannelNameStr);
	

		// The token, ext string and channel app ID are set first, so they are already on the
		// singleton when its login handler runs.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().LoginSuccessfulCallback (userId);

		// Reached only if parsing and the singleton callback finish without throwing. It makes the
		// next LoginSDK call login again.
		PlayerPrefs.SetInt (HKSDKUtils.galrinexAutoLoginKey, 1);
	}
	
	//登录失败回调
	public void LoginFailedCallback(string backStr)
	{
		HKDebug.Log("HKiOSSdk : LoginFailedCallback, backStr is : " + backStr);
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().LoginFailedCallback(backStr);
	}
	
	/*
	 * 登出
	 */
	public static void LogoutSDK()
	{
		HKDebug.Log ("HKiOSSdk : LogoutSDK");
		HJSDKConnector.hkHJ_Logout ();
	}

	public void LogoutSuccessfulCallback(string backStr)
	{
		 
		// This mirrors the login callback: the toolbar is hidden before the singleton is told
		// about the logout.
		IsShowToolbarSDK(false);//隐藏悬浮窗口
		HKDebug.Log("HKiOSSdk : LogoutSuccessfulCallback, backStr : " + backStr);
	
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().LogoutSuccessfulCallback (backStr);
	}

	public void LogoutFailedCallback (string backStr)
	{
		HKDebug.Log ("HKiOSSdk : LogoutFailedCallback, backStr : " + backStr);
		// A failed logout does not touch the toolbar or the auto-login flag.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance ().LogoutFailedCallback (backStr);
	}

	/*
	 *  用户中心
	 */
	public static void UserCenter(string gamerInfo)
	{
		HKDebug.Log ("HKiOSSdk : UserCenter");
		HJSDKConnector.hkHJ_UserCenter (gamerInfo);		
	}

	public  void closeWindowCallback(string backStr)
	{
		HKDebug.Log ("HKiOSSdk : closeWindowCallback, backStr : " + backStr);
		// The raw native string goes to the singleton without parsing.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().closeWindowCallback (backStr);
	}

	/*
	 *  切换账号
	 */
	public static void ChangeAccount()
	{
		HKDebug.Log ("HKiOSSdk : ChangeAccount");

		// The flag is cleared before the native switch starts. Until a later successful login sets
		// it back to 1, LoginSDK will log out rather than log in.
		PlayerPrefs.SetInt (HKSDKUtils.galrinexAutoLoginKey, 0);
		HJSDKConnector.hkHJ_ChangeAccount ();

	}

	/*
	 *  顶层 Toolbar 悬浮窗显示 
	 */
	public static void IsShowToolbarSDK(bool showFlag)
	{
		HKDebug.Log ("HKiOSSdk : IsShowToolbarSDK");

		// Off iOS this reaches HJSDKConnector's guard and does nothing.
		HJSDKConnector.hkHJ_IsShowToolbar(showFlag);
	}
	
	/*
	 *  支付渠道 
	 */
	//开始支付

	public static void PaySDK(string payInfo)
	{
		HKDebug.Log ("HKiOSSdk : PaySDK. " + payInfo);
		HJSDKConnector.hkHJ_Pay (payInfo);
	}

	//支付成功时回调	
	public void PaySuccessfulCallback (string backStr)
	{
		HKDebug.Log ("HKiOSSdk : paySuccessfulCallback, backStr : " + backStr);
		// Each of the three payment outcomes forwards its raw string to a separate singleton
		// handler; no parsing happens here.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().PaySuccessfulCallback (backStr);
	}

	//非正常情况下支付失败时的回调
	public void PayFailedCallback (string backStr)
	{
		HKDebug.Log ("HKiOSSdk : payFailedCallback, backStr : " + backStr);
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance ().payFailedCallback (backStr);
	}
	//支付取消时回调	
	public void PayCancelCallback (string backStr)
	{
		HKDebug.Log ("HKiOSSdk : payCancelCallback, backStr : " + backStr);
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().PayCancelCallback (backStr);
	}


	/*
	 * FB拉新活动首个活动界面显示
	 */
	public static void ShowFBActivity()
	{
		HKDebug.Log ("HKiOSSdk : ShowFBActivity.");
		HJSDKConnector.hkHJ_ShowFBActivity ();
	}

	/*
	 * FB拉新活动红点检查
	 */
	public static void CheckFBActivityCount(string userInfo)
	{
		HKDebug.Log ("HKiOSSdk : CheckFBActivityCount.");
		HJSDKConnector.hkHJ_CheckFBActivityCount (userInfo);
	}


	/*
	 * 5星评论活动
	 */
	public static void FiveStartsActivity()
	{
		HKDebug.Log ("HKiOSSdk : FiveStartsActivity");
		HJSDKConnector.hkHJ_FiveStartsActivity (); 
	}

	/*
	 * AppsflyerSDK 充值事件调用接口
	 */
	public static void PayAnalyse(string payInfo)
	{
		HKDebug.Log ("HKiOSSdk : PayAnalyse");
		HJSDKConnector.hkHJ_PayAnalyse (payInfo);
	}


	/*
	 * FB拉新活动红点检查回调
	 */
	public  void FBActivityCountsCheckCallback(string fbActivityCount)
	{
		
		Debug.Log ("fbActivityCount : " + fbActivityCount);
		// This must be a plain integer string; null or a non-numeric value throws before any state
		// changes.
		int FBActivityCount = int.Parse (fbActivityCount);

		bool fbBtnState = false;

		// A count above zero turns the button state on, while zero or a negative count turns it
		// off. For example, "3" gives true and "0" gives false.
		if (FBActivityCount > 0) {
		
			Debug.Log ("in HKiOSSdk , FBActivityCountsCheckCallback count : " + FBActivityCount);
			fbBtnState = true;

		} else {

			Debug.Log ("in HKiOSSdk , FBActivityCountsCheckCallback count : " + FBActivityCount);
			fbBtnState = false;

		}

		// Only the on/off state reaches the singleton, not the count itself.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().SetFBBtnState (fbBtnState);
	}

	/*
	 * Ios  IAP 验证
	 */
	
	public void IAPVerifyToServerFunc(string iapVerifyInfo)
	{
		
		Debug.Log ("in HKiOSSdk , IAPVerifyToServerFunc : " + iapVerifyInfo);

		// The verification string is forwarded unchanged for the singleton to send on.
		HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance ().IAPVerifyToServerFunc (iapVerifyInfo);

	}


	
}
