/*
 * Exposes static wrappers around native functions that are linked into the iOS player under
 * "__Internal". Each wrapper forwards its arguments unchanged, but only when Application.platform
 * is IPhonePlayer, so on every other platform, including the editor, each call does nothing.
 * HKiOSSdk calls these wrappers for login, logout, account switching, the toolbar, payment and the
 * activity screens.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class HJSDKConnector
{
	// 登录
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_Login")]
	private static extern void HKSDKHJ_Login();

	// 退出登录
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_Logout")]
	private static extern void HKSDKHJ_Logout();

	// 支付
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_Pay")]
	private static extern void HKSDKHJ_Pay(string payInfo);

	// 切换账户
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_ChangeAccount")]
	private static extern void HKSDKHJ_ChangeAccount();

	// 个人中心
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_UserCenter")]
	private static extern void HKSDKHJ_UserCenter(string gamerInfo);


	// 显示 悬浮窗
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_IsShowToolbar")]
	private static extern void HKSDKHJ_IsShowToolbar(bool showFlag);

	// FB拉新活动首个活动界面显示
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_ShowFBActivity")]
	private static extern void HKSDKHJ_ShowFBActivity();

	// FB拉新活动红点检查
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_CheckFBActivityCount")]
	private static extern void HKSDKHJ_CheckFBActivityCount(string userInfo);

	// 5 星评论活动
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_FiveStartsActivity")]
	private static extern void HKSDKHJ_FiveStartsActivity();

	// AppsflyerSDK 充值事件调用接口
	[DllImport ("__Internal", EntryPoint="HKSDKHJ_PayAnalyse")]
	private static extern void HKSDKHJ_PayAnalyse(string payInfo);

	/**
	 * 登录
	 * 说明：登录界面显在UI层级中
	 */
	public static void hkHJ_Login()
	{
		// "__Internal" symbols only resolve in a statically linked iOS build, so without this
		// guard the extern call would fail to resolve in the editor and on other players. With it,
		// the method silently returns there.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			HKSDKHJ_Login ();
		}
	}

	/**
	 * 退出登录
	 */
	public static void hkHJ_Logout()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			HKSDKHJ_Logout();
		}
	}

	/**
	 * 渠道接口支付
	 * @ payInfo 支付参数   [name=value&name=value ]  
	 */
	public static void hkHJ_Pay(string payInfo)
	{
		// payInfo goes to native code exactly as given, in the name=value&name=value form
		// described above. Nothing here encodes, checks or splits it, and null is passed straight
		// through.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			HKSDKHJ_Pay(payInfo);
		}
	}


	/**
	 * 切换账号 
	 */
	public static void hkHJ_ChangeAccount()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			HKSDKHJ_ChangeAccount ();
		}
	}


	/**
	 * 进入用户中心
	 */
	public static void hkHJ_UserCenter(string gamerInfo)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			HKSDKHJ_UserCenter (gamerInfo);
		}
	}

	public static void hkHJ_IsShowToolbar(bool showFlag)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// true shows the floating toolbar and false hides it. HKiOSSdk passes true after a
			// successful login and false after a successful logout.
			HKSDKHJ_IsShowToolbar (showFlag);
		}
	}


	/**
	 * FB拉新活动首个活动界面显示
	 */
	public static void hkHJ_ShowFBActivity()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			HKSDKHJ_ShowFBActivity();
		}
	}

	/**
	 * FB拉新活动红点检查
	 */
	public static void hkHJ_CheckFBActivityCount(string userInfo)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			HKSDKHJ_CheckFBActivityCount(userInfo);
		}
	}

	/**
	 * 5 星评论活动
	 */
	public static void hkHJ_FiveStartsActivity()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			HKSDKHJ_FiveStartsActivity();
		}
	}


	/**
	 * AppsflyerSDK 充值事件调用接口
	 */
	public static void hkHJ_PayAnalyse(string payInfo)
	{	
		// This takes a payInfo string like hkHJ_Pay, but it reaches a separate native entry, so
		// calling one never triggers the other.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			HKSDKHJ_PayAnalyse (payInfo);
		}

	}

}
