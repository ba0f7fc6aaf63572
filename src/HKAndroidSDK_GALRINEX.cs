/*
 * Android bridge used for agents other than ASSETSERVER_SOLRARIO. HKAndroidSDK adds it at
 * start-up. Calls made through IAndroidSDK_GALRINEX are forwarded by name to the current activity,
 * with arguments packed into string arrays. The activity is fetched in Start and fetched again by
 * the helpers whenever it is still null. Several calls read the server id and the hero's LocalId,
 * and GoGooglePlay sets a flag that OnApplicationPause clears when the app returns to the
 * foreground.
 */
using System.Runtime;
using UnityEngine;

public class HKAndroidSDK_GALRINEX : HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>,IAndroidSDK_GALRINEX {

	AndroidJavaObject GALRINEX_JavaObject;
    
	void Start () {
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		GALRINEX_JavaObject = up.GetStatic<AndroidJavaObject>("currentActivity");
	   
	}

    /// <summary>
    /// The null check covers calls that arrive before Start has run, such as calls made in the same
    /// frame the component was added.
    /// </summary>
    private T ExecAndroidMethodAndReturn<T>(string methodname){
        T t = default(T);

        if( GALRINEX_JavaObject == null ){
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            GALRINEX_JavaObject = up.GetStatic<AndroidJavaObject>("currentActivity");
        }
        t = GALRINEX_JavaObject.Call<T>(methodname);
        return t;
    }

    private void ExecAndroidMethod(string methodname){
    	if( GALRINEX_JavaObject == null ){
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            GALRINEX_JavaObject = up.GetStatic<AndroidJavaObject>("currentActivity");
        }
        GALRINEX_JavaObject.Call(methodname);
    }
    /// <summary>
    /// The string[] converts implicitly to params object[], so each element becomes a separate Java
    /// argument rather than one array argument.
    /// </summary>
    private void ExecAndroidMethod(string methodname, string[] mparas)
    {
        if (GALRINEX_JavaObject == null)
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            GALRINEX_JavaObject = up.GetStatic<AndroidJavaObject>("currentActivity");
        }
        GALRINEX_JavaObject.Call(methodname, mparas);
    }

    void Update()
    {

    }
	 #region IAndroidSDK_GALRINEX 成员

    public void OnInit()
    {
        ExecAndroidMethod("OnInit");
    }

    public void OnLogin()
    {
        ExecAndroidMethod("OnLogin");
    }

    public void SwitchAccount()
    {
        ExecAndroidMethod("SwitchAccount");
    }

    public void OnGooglePay(string gamePayInfo)
    {
        //首先分割ump 
        string[] tmpArr = gamePayInfo.Split(',');

        // Uses the invariant culture, so "4.99" parses the same way under any device locale. Ten
        // comma-separated fields are required.
        float money = float.Parse(tmpArr[0], System.Globalization.CultureInfo.InvariantCulture);
        string productName = tmpArr[1];
        string productId = tmpArr[2];
        string appName = tmpArr[3];
        string serverId = tmpArr[4];
        string userId = tmpArr[5];
        string userName = tmpArr[6];
        string cpInfo = tmpArr[7];
        string userLevel = tmpArr[8];
        string level_serverId = tmpArr[9];
        Debug.Log(money + "money " + productName + "productId " + productId + "productName " + appName + "appName " + serverId + "userId " + userId + " userName" + userName + " cpInfo" + cpInfo + " userLevel" + userLevel + " serverId" + level_serverId + "serverId");
        // Java receives seven strings in this order. A fresh client order id is generated on every
        // call, and the last argument is a single space.
        ExecAndroidMethod("OnGooglePay", new string[] { userLevel, serverId, productId, money.ToString(System.Globalization.CultureInfo.InvariantCulture), CreateOrderIDByClient(), productName, " " });

    }
    //这里生成一个客户端的随机订单号
    //格式：serverId+userId+DateNow
    string CreateOrderIDByClient()
    {
        // The id is the server id followed by the hero's LocalId. If that text is longer than 12
        // characters it is cut to its first 11, then a 17-digit local timestamp with milliseconds
        // is appended. For example, server 3 and LocalId "77" give "377" plus 17 digits, 20
        // characters in total.
        string strOutRet = string.Empty;

        strOutRet += string.Empty;
        strOutRet += HKApplicationEvent.GameServerId_from_Server;
        strOutRet += HKSpriteManager.GetInstance().Hero.LocalId;
        strOutRet += string.Empty;
        if (strOutRet.Length > 12)
            strOutRet = strOutRet.Substring(0,11);
        string timenow = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        strOutRet += timenow;
        return strOutRet;
    }

    public void OnMorePay(string gamePayInfo)
    {
        //     || serverId(区分服) ||userId (玩家ID )|| serverLogo(服务器IP) || orderId(订单号，只做保留)
        string serverId = HKApplicationEvent.GameServerId_from_Server.ToString();
        string userId = HKSpriteManager.GetInstance().Hero.LocalId;
        string serverLogo = " ";
        string orderId = " ";

        ExecAndroidMethod("OnMorePay", new string[] { serverId, userId, serverLogo, orderId });
    }

    public void OpenFBGiftActivity()
    {
        string serverId = HKApplicationEvent.GameServerId_from_Server.ToString();
        string userId = HKSpriteManager.GetInstance().Hero.LocalId;
        ExecAndroidMethod("OpenFBGiftActivity", new string[] { serverId, userId });
    }
    
    public void GoGooglePlay()
    {
        ExecAndroidMethod("GoGooglePlay");
        // Set after the call so that OnApplicationPause reports the review check once the player
        // comes back to the game.
        isSendFiveStarMsg = true;
    }
    bool isSendFiveStarMsg = false;
     

    public void GetFBCount()
    {
        string serverId = HKApplicationEvent.GameServerId_from_Server.ToString();
        string userId = HKSpriteManager.GetInstance().Hero.LocalId;
        ExecAndroidMethod("GetFBCount",new string[]{ serverId, userId });
    }

    public void StartGalrinexService(string _serverId)
    {
        ExecAndroidMethod("StartGalrinexService", new string[] { _serverId, HKSpriteManager.GetInstance().Hero.LocalId });
    }
    public void StopGalrinexService()
    {
        ExecAndroidMethod("StopGalrinexService");
    }

    public bool IsShowOtherPay()
    {
        return ExecAndroidMethodAndReturn<bool>("IsShowOtherPay");
    }
    public bool IsShowFbEffect()
    {
        return ExecAndroidMethodAndReturn<bool>("isShowFbEffect");
    }

    public void OnAndroidSDKLoginCallBack(string sdkid)
    {

        Debug.Log("sdkid is " + sdkid);
        // The SDK id is passed straight through as the logged-in user id.
        HKSDKUtils.GetInstance().LoginSuccessfulCallback(sdkid);
    }

    public void OnAndroidFBCountCallBack(string count)
    {
    }

    #endregion

    void OnApplicationPause(bool paused)
    {
        // Runs on resume (paused == false) only while the flag is set; clearing the flag
        // afterwards makes the server check happen once per GoGooglePlay call.
        if (isSendFiveStarMsg && paused == false)
        {
            HKSDKUtils.GetInstance().CheckToSendFiveStartsActivityToServer();
            isSendFiveStarMsg = false;
            HKDebug.Log("android已向服务器发送五星好评验证");
        }
        else
        {
            HKDebug.Log("android的一些参数返回 :" + isSendFiveStarMsg.ToString() + paused.ToString());
        }
    }

   
}
