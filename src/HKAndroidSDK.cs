/*
 * Bridges the game to SDK methods on the current Android activity, calling each Java method by
 * name through a single AndroidJavaObject. Start either replaces this component with
 * HKAndroidSDK_GALRINEX or fetches the activity and reads start-up values with GetInfoFromJava.
 * Requests such as login go out to Java. Results come back as JSON strings into HJCallbackFunc,
 * which copies the login data into HKSDKUtils and forwards each outcome to its HKSDKUtils
 * callback. Every wrapper relies on javaObject, so none may be called before Start has set it.
 */
using UnityEngine;


public class HKAndroidSDK : HKSingletonMonoBehaviour<HKAndroidSDK>
{
    /// <summary>
    /// Values match the numeric "code" field that Java sends to HJCallbackFunc, three per
    /// operation: success, failure, cancel.
    /// </summary>
    public enum HJCallbackCode
    {
        Login_Successful = 1,
        Login_Failed = 2,
        Login_Cancel = 3,
        
        Logout_Successful = 4,
        Logout_Failed = 5,
        Logout_Cancel = 6,
        
        Exit_Success = 7,
        Exit_Failed = 8,
        Exit_Cancel = 9,
        
        Pay_Success = 10,
        Pay_Failed = 11,
        Pay_Cancel = 12
    }
    /// <summary>
    /// Copied into HKSDKUtils.PlatformStr when a login succeeds.
    /// </summary>
    public const string PlatformName = "android";

    /// <summary>
    /// Set only in Start, and only for the ASSETSERVER_SOLRARIO agent; until then every wrapper
    /// below throws a NullReferenceException.
    /// </summary>
    private AndroidJavaObject javaObject;

    /// <summary>
    /// Not read anywhere in this class; the app id used at login comes from the callback JSON
    /// instead.
    /// </summary>
    public string WeltevelAppId = "YOUR_APP_ID";

    //本地服务器Id Url
    public static string localTestId = string.Empty;

    void Start()
    {
        // For any other agent, the GALRINEX bridge is added to this same GameObject and this
        // component removes itself. The early return keeps this component from fetching the
        // activity or reading server info.
        if (AssetServerConfig.CurAgent != AssetServerAgent.ASSETSERVER_SOLRARIO)
        {
            gameObject.AddComponent<HKAndroidSDK_GALRINEX>();
            Destroy(gameObject.GetComponent<HKAndroidSDK>());
            return;
        }

        // UnityPlayer.currentActivity is the running Activity; all later calls go through it.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        javaObject = up.GetStatic<AndroidJavaObject>("currentActivity");

        // Must run after javaObject is assigned, because it calls GetServerId through it.
        GetInfoFromJava();
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the back button arrives as KeyCode.Escape and is routed to the SDK's exit
            // flow instead of quitting directly.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                HKAndroidSDK.GetInstance().HJExitGame();
            }
        }
    }

    void OnGUI()
    {
    }

    //获取数据 渠道ID
    //  <<<<<< ----- 以下方法很重要，不要修改！！！
    public string HJGetChannel()
    {
        string channel = javaObject.Call<string>("HJGetChannel");
        // The "test" channel is reported as an empty string, so callers see it as having no
        // channel.
        if (channel == "test")
        {
            return string.Empty;
        }
        return channel;
    }
    //获取数据 用户ID
    public string HJGetUserId()
    {
        return javaObject.Call<string>("HJGetUserId");
    }
    public string HJGetLoginToken()
    {
        return javaObject.Call<string>("HJGetLoginToken");
    }
    public string HJGetAppId()
    {
        return javaObject.Call<string>("HJGetAppId");
    }
    public string HJGetExt()
    {
        return javaObject.Call<string>("HJGetExt");
    }
    public string DeviceId()//设备标识: IMEI号
    {
        return javaObject.Call<string>("getIMEI");
    }
    public string DeviceId1()//ANDROID的设备标识: MAC地址
    {
        return javaObject.Call<string>("getLocalMacAddress");
    }

    /// <summary>
    /// Always empty; HJCallbackFunc stores this value as HKSDKUtils.DeviceID2.
    /// </summary>
    public string DeviceId2()
    {
        return string.Empty;
    }

    public string IpStr()//获取IP
    {
        return javaObject.Call<string>("getLocalIpAddress");
    }
    //  <<<<<< ----- 信鸽 获取 设备 Token
    public string XGDeviceToken()
    {
        return javaObject.Call<string>("getDeviceToken");
    }
    //  >>>>>> ----- 获取版本号
    public string GetVersion()
    {
        return javaObject.Call<string>("GetVersion");
    }

    //
    //-------------以下是android sdk相关函数定义-------------------
    //

    //  HJ 登陆
    public void HJLogin()
    {
        Debug.Log("xxx test ..  HJLogin");

        if (gameObject.name == null)
        {
            Debug.Log("is null..");
        }
        // Java receives this object's name and the method name "HJCallbackFunc" so it can send the
        // login result back; renaming either the GameObject or that method breaks the reply.
        Debug.Log("gameObject.name ------" + gameObject.name);
        //  android 进行登陆调用
        javaObject.Call("HJLogin", gameObject.name, "HJCallbackFunc");    //调用android的登陆方法
    }
    //  HJ 退出登陆
    public void HJLogout()
    {
        javaObject.Call("HJLogout");    //调用android的退出登陆方法
    }

    //  HJ 切换账户
    public void HJSwitchAccount()
    {
        javaObject.Call("HJSwitchAccount");
    }
    //  HJ 支付
    public void HJPay(string gamePayInfo)
    {
        // The test channel returns before any parsing, so no payment call reaches Java.
        if (HKSDKUtils.GetInstance().ChannelName == "sytelix default")
        {
            HKDebug.Log("测试环境，屏蔽支付功能");
            return;
        }

        //首先分割ump 
        string[] tmpArr = gamePayInfo.Split(',');
        // gamePayInfo needs at least ten comma-separated fields in a fixed order, and no field may
        // itself contain a comma. For example, "60,p1,o9,S1,1,Ann,77,12,3,x" gives cointNum 60 and
        // ext "x". A non-integer first field makes int.Parse throw; fewer than ten fields throws
        // IndexOutOfRangeException.
        int cointNum = int.Parse(tmpArr[0]);
        string productId = tmpArr[1];
        string cpOrderId = tmpArr[2];
        string gameServerName = tmpArr[3];
        string gameServerId = tmpArr[4];
        string gameRoleName = tmpArr[5];
        string gameRoleId = tmpArr[6];
        string gameRoleLevel = tmpArr[7];
        string vipLevel = tmpArr[8];
        string ext = tmpArr[9];

        Debug.Log(cointNum + " " + productId + " " + cpOrderId + " " + gameServerName + " " + gameServerId + " " + gameRoleName + " " + gameRoleId + " " + gameRoleLevel + " " + vipLevel + " " + ext);

        //ps：由于HJPay可能有多种类型参数 所以只能用  value1,value2,value3... 这样的字符串方式传输
        javaObject.Call("HJPay", cointNum, productId, cpOrderId, gameServerName, gameServerId, gameRoleName, gameRoleId, gameRoleLevel, vipLevel, ext);
    }
    //  HJ 个人中心
    public void HJUserCenter()
    {
        javaObject.Call("HJUserCenter");
    }
    //  HJ 防沉迷检查
    public void HJantiAddictionQuery()
    {
        javaObject.Call("HJantiAddictionQuery");
    }
    //  -------------------not-test  在进入游戏初始化，创建角色，角色升级，退出游戏的时候
    public void HJSubmitExtendData(string roleId, string roleName, string roleLevel, string serverId, string serverName, long createTime, long levelChangeTime, string ext)
    {
        // createTime and levelChangeTime are passed as C# long, so they arrive on the Java side as
        // long values.
        javaObject.Call("HJSubmitExtendData", roleId, roleName, roleLevel, serverId, serverName, createTime, levelChangeTime, ext);
    }
    //  退出游戏
    public void HJExitGame()
    {
        javaObject.Call("HJExitGame");
    }

    //  WeltevelLogin 
    public void WeltevelLogin(string weltevelId, string loginType)
    {
        javaObject.Call("WeltevelLogin", weltevelId, loginType);
    }
    //  RoleRegist
    public void RoleRegist(string accountId, string serverId)
    {
        javaObject.Call("RoleRegist", accountId, serverId);
    }
    //  RoleLogin
    public void RoleLogin(string accountId, string serverId, int levelId)
    {
        javaObject.Call("RoleLogin", accountId, serverId, levelId);
    }
    //  SetLevel
    public void SetLevel(int level, string accountId)
    {
        javaObject.Call("SetLevel", level, accountId);
    }
    //  SetEvent
    public void SetEvent(string identifier)
    {
        javaObject.Call("SetEvent", identifier);
    }

    //  付费
    public void OnRecharge(string transactionId, string goodsId, string amount, string currency, string payChannel, int status)
    {
        // Amount and currency stay strings; only status is passed as an int.
        javaObject.Call("OnRecharge", transactionId, goodsId, amount, currency, payChannel, status);
    }
    //  退出
    public void Exit()
    {
        javaObject.Call("Exit");
    }

    //
    //  <<<<<< 创角
    public string ShowReg(int type)
    {
        return javaObject.Call<string>("ShowReg", type);
    }
    //  >>>>>> 创角
    //  <<<<<< 充值开始
    public string ShowRechargeStart()
    {
        return javaObject.Call<string>("ShowRechargeStart");
    }

    public string GetServerId()
    {
        return javaObject.Call<string>("GetServerId");
    }

    public long GetFreeStorage()
    {
        // The game's local data path is sent to Java's GetFreeMemory, which returns the free space
        // as a long.
        string datapath = HKFileHelper.GetLocalPath();
        Debug.Log("---- C# ----        DataPath：" + datapath);

        return javaObject.Call<long>("GetFreeMemory", datapath);
    }

    #region java回调函数 [[ Android SDK 回调C# 调用central方法的回调函数 ]]
    /// <summary>
    /// Entry point for Java's replies. The "code" field must be a JSON string such as "1", because
    /// it goes through a string cast and then int.Parse; a bare number or a non-numeric text fails
    /// before the switch.
    /// </summary>
    public void HJCallbackFunc(string backStr)//被android调用的函数 string:json字符串
    {
        Debug.Log("HJAndroidSDK : HJCallbackFunc , backStr : " + backStr);//打印输出调用结果
        //解析JSON字符串为LitJsonData类型
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(backStr);
        //获取code 判断调用是否成功
        string codeStr = (string)jsonData["code"];
        int code = int.Parse(codeStr);

        switch (code)
        {
            //  登陆成功用户可进行游戏  JAVA端收到此回调
            //  ① 只要登陆成功了，JAVA端会立即回调本函数，游戏客户端会立即收到本函数的回调，然后才是进行客户端<app>和服务器的<账号>注册 或者 登录 ；（非常重要）
            //  ② 如果有多次回调，客户端需要做好处理，只处理（只响应）第一个做好，其余的终止即可；
            //  ③ 如不需要，忽略此注释.
            case (int)HJCallbackCode.Login_Successful:
                {
                    Debug.Log("back back ,, HJCallbackNum.Login_Successful.");
                    //输出LiJsonData的类型 解析json数据
                    string backUserId = (string)jsonData["userId"];
                    string backDeviceToken = (string)jsonData["deviceToken"];
                    string backChannelName = (string)jsonData["channelName"];
                    string backWeltevelAppId = (string)jsonData["weltevelAppId"];
                    string backDeviceID = (string)jsonData["IMEI"];
                    string backDeviceID1 = (string)jsonData["Mac"];
                    string backIpStr = (string)jsonData["Ip"];
                    string backAppVersion = (string)jsonData["appVersion"];
                    //登录成功
                    string backLoginToken = (string)jsonData["loginToken"];
                    string backChannelAppID = (string)jsonData["channelAppId"];
                    string backLoginExtStr = (string)jsonData["ext"];
                    Debug.Log("--- C# LoginBack ---      userId = " + backUserId + ", deviceToken = " + backDeviceToken
                        + ", channelName = " + backChannelName + ", weltevelAppId = " + backWeltevelAppId
                        + ", IMEI = " + backDeviceID + ", Mac = " + backDeviceID1 + ", Ip = " + backIpStr + ", appVersion = " + backAppVersion
                        + ", loginToken = " + backLoginToken + ", channelAppId = " + backChannelAppID + ", Ext = " + backLoginExtStr);
                    //保存设备 token
                    HKSDKUtils.GetInstance().DeviceTokenStr = backDeviceToken;
                    // All values are written into HKSDKUtils before LoginSuccessfulCallback runs,
                    // so its handlers can read the new channel, device and token data.
                    HKSDKUtils.GetInstance().ChannelName = backChannelName;
                    HKSDKUtils.GetInstance().GaeaAppID = backWeltevelAppId;
                    HKSDKUtils.GetInstance().PlatformStr = HKAndroidSDK.PlatformName;
                    HKSDKUtils.GetInstance().DeviceID = backDeviceID;
                    HKSDKUtils.GetInstance().DeviceID1 = backDeviceID1;
                    // The second device id comes from DeviceId2(), which always returns an empty
                    // string, instead of from the JSON.
                    HKSDKUtils.GetInstance().DeviceID2 = DeviceId2();
                    HKSDKUtils.GetInstance().IpStr = backIpStr;
                    HKSDKUtils.GetInstance().AppVersion = backAppVersion;
                    HKSDKUtils.GetInstance().ChannelLoginToken = backLoginToken;
                    HKSDKUtils.GetInstance().ChannelAppID = backChannelAppID;
                    HKSDKUtils.GetInstance().ChannelLoginExtStr = backLoginExtStr;

                    // Only the user id is passed on; everything else is reached through the
                    // HKSDKUtils fields set above.
                    HKSDKUtils.GetInstance().LoginSuccessfulCallback(backUserId);
                    break;
                }
            //登陆失败
            case (int)HJCallbackCode.Login_Failed:
                {
                    Debug.Log("back back ,, HJCallbackNum.Login_Failed.");
                    HKSDKUtils.GetInstance().LoginFailedCallback(string.Empty);

                    break;
                }
            //登陆取消
            case (int)HJCallbackCode.Login_Cancel:
                {
                    Debug.Log("back back ,, HJCallbackNum.Login_Cancel.");
                    // A cancelled login goes to the same failure callback as a failed one, with an
                    // empty argument.
                    HKSDKUtils.GetInstance().LoginFailedCallback(string.Empty);
                    break;
                }

            //退出登陆
            case (int)HJCallbackCode.Logout_Successful:
                {
                    Debug.Log("back back ,, HJCallbackNum.Logout_Successful.");

                    HKSDKUtils.GetInstance().LogoutSuccessfulCallback(string.Empty);

                    break;
                }
            case (int)HJCallbackCode.Logout_Failed:
                {
                    Debug.Log("back back ,, HJCallbackNum.Logout_Failed.");
                    HKSDKUtils.GetInstance().LogoutFailedCallback(string.Empty);

                    break;
                }
            case (int)HJCallbackCode.Logout_Cancel:
                {
                    Debug.Log("back back ,, HJCallbackNum.Logout_Cancel.");

                    // A cancelled logout is reported as a failed logout.
                    HKSDKUtils.GetInstance().LogoutFailedCallback(string.Empty);

                    break;
                }
            //退出游戏
            case (int)HJCallbackCode.Exit_Success:
                {
                    // Exit results are only logged; nothing else reacts to them.
                    Debug.Log("back back ,, HJCallbackNum.Exit_Success.");
                    break;
                }
            case (int)HJCallbackCode.Exit_Failed:
                {
                    Debug.Log("back back ,, HJCallbackNum.Exit_Failed.");
                    break;
                }
            case (int)HJCallbackCode.Exit_Cancel:
                {
                    Debug.Log("back back ,, HJCallbackNum.Exit_Cancel.");
                    break;
                }
            //支付成功
            case (int)HJCallbackCode.Pay_Success:
                {
                    Debug.Log("back back ,, HJCallbackNum.Pay_Success.");
                    HKSDKUtils.GetInstance().PaySuccessfulCallback("支付成功");

                    break;
                }
            //支付失败
            case (int)HJCallbackCode.Pay_Failed:
                {
                    Debug.Log("back back ,, HJCallbackNum.Pay_Failed.");
                    // Failure and cancel share payFailedCallback and differ only in the fixed
                    // message text.
                    HKSDKUtils.GetInstance().payFailedCallback("支付失败");

                    break;
                }
            //支付取消
            case (int)HJCallbackCode.Pay_Cancel:
                {
                    Debug.Log("back back ,, HJCallbackNum.Pay_Cancel.");
                    HKSDKUtils.GetInstance().payFailedCallback("支付取消");

                    break;
                }
            default:
                {
                    // Unknown codes are only logged, so new codes sent by Java are ignored until a
                    // case is added here.
                    Debug.Log("HKAndroidSDK : HJCallbackFunc, 木有匹配到回调代码哦.");
                    break;
                }
        }
    }
    #endregion

    /// <summary>
    /// 在游戏开始时从Java获得相关信息
    /// </summary>
    public void GetInfoFromJava()
    {
        // Java's GetServerId is expected to return "version,localId". For example, "1.2.3,42" sets
        // GameUpdateVersion to "1.2.3" and localTestId to "42". An empty result or any other
        // number of commas leaves both unchanged.
        string backStrFromJava = GetServerId();
        HKDebug.Log("backStrFromJava = " + backStrFromJava);
        if (string.IsNullOrEmpty(backStrFromJava))
        {
            return; 
        }

        string[] strArray = backStrFromJava.Split(',');
        if (strArray.Length != 2)
        {
            return;
        }

        HKSDKUtils.GetInstance().GameUpdateVersion = strArray[0];
        HKDebug.Log("AssetServerId = " + AssetServerConfig.AssetServerConfigVersion);
        localTestId = strArray[1];
        HKDebug.Log("LocalTest = " + localTestId);
    }
}
