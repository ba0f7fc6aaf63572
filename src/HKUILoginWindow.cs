/*
 * Drives the login screen: it loads and sorts the server list, splits it into numbered groups,
 * lets the player pick a server, then connects and sends the account login request. Awake starts
 * loading the list, and InitGroupServerList restores the saved server and builds the group
 * buttons. Picking a group fills the fixed serverList slots, and picking a slot calls
 * setLastSelectServer, which writes the shared current server. Both login buttons copy that
 * server's address into HKMsgCodeDefine and call login(). The connect result is recorded there and
 * handled on the next Update. OnEnable first shows the maintenance notice, fetched over HTTP.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BestHTTP;

using UnityEngine;

public class HKUILoginWindow : HKUIWindowBase
{

    /// <summary>
    /// 帐号密码输入框
    /// </summary>
    public UIInput[] uiInputs;

    /// <summary>
    /// Kept sorted once loaded, so a server's number in the UI is its 1-based position here; slot
    /// and group names are turned back into indexes as number - 1.
    /// </summary>
    public List<HKServerInfo> serverInfos = new List<HKServerInfo>();

    /// <summary>
    /// User id passed to onSDKLoginGame; Update sends it as the account when isSdkLogin is set.
    /// </summary>
    private string userIDGet = string.Empty;

    //服务器维护公告标签
    public UILabel updateLabel;
    public GameObject updateWinClose;
    public UIWidget updateGB;
    public Transform versionObj;
    public UILabel versionLabel;

    public UILabel LastSelectServerName;

    /// <summary>
    /// 服务器维护公告窗口
    /// </summary>
    public GameObject updateWindow;
    /// <summary>
    /// 选择服务器窗口
    /// </summary>
    public GameObject selectServerWindow;
    /// <summary>
    /// 登陆服务器界面
    /// </summary>
    public GameObject loginServerWindow;

    public UILabel window_LastSelectServerName;
    public UISprite window_LastSelectServerState;

    // 选择服务器关闭窗口
    public GameObject btnSelectClose;

    public GameObject groupServerNoneClone;

    public UIGrid groupServerGrid;

    public UISprite spriteGroupSelectd;

    /// <summary>
    /// Servers per group, and also the most slots one group can fill.
    /// </summary>
    public static int serverGroupCount = 15;

    public HKSelectServerItem[] serverList;

    public UISprite spriteItemSelected;

    /// <summary>
    /// Set by login() and cleared by the next Update, so each connect attempt is handled exactly
    /// once.
    /// </summary>
    private bool netCallBackOver = false;

    /// <summary>
    /// Return value of ConnectServer; Update treats 0 as connected and any other value as failure.
    /// </summary>
    private int netstate = 0;

    /// <summary>
    /// 选择的服务器
    /// </summary>
    private HKServerInfo _currSelectHkServerInfo
    {
        get
        {
            return HKServerInfoManager.GetInstance().currServerInfo;
        }
        set
        {
            HKServerInfoManager.GetInstance().currServerInfo = value;
        }
    }

    /// <summary>
    /// The recommended group button; it is selected automatically when the groups are built.
    /// </summary>
    private GameObject currTuiJianServerGroup = null;

    /// <summary>
    /// Blocks a second login while one is in progress; Update clears it once the connect result is
    /// handled.
    /// </summary>
    private bool isLoginIng = false;
    /// <summary>
    /// Group button currently highlighted; re-clicking it does nothing.
    /// </summary>
    private HKSelectGroupServerItem currGroupServerItem = null;

    #region SDK登陆相关
    /// <summary>
    /// SDK登陆相关窗口
    /// </summary>
    public GameObject SdkWindow;
    public UIButton btnsdkLogin;
    public UIButton btnsdkCancel;

    public UILabel sdlLogin_LastSelectServerName;
    public UISprite sdlLogin_LastSelectServerState;

    /// <summary>
    /// 记录登录游戏的开始时间
    /// </summary>
    private float loginStartTime = 0;
    private bool isSdkLogin = false;

    private void Start()
    {
        UpdateLoginButton();
    }
    #endregion

    /// <summary>
    /// netLoginType 0 shows the account/password panel; any other value shows the SDK panel. isShow
    /// is fixed to false, so the switch-account button stays hidden and the login button sits
    /// centred at x 0.
    /// </summary>
    private void UpdateLoginButton()
    {
        HKLocalVersion hkLocalVersion = HKApplicationEvent.GetLocalVersionFile();

        if (HKResCheckManager.netLoginType == 0)
        {
            HKDebug.Log("普通登录方式", "g", "HKDEBUG");
            loginServerWindow.SetActive(true);
            SdkWindow.gameObject.SetActive(false);
        }
        else
        {
            HKDebug.Log("SDK登录方式", "g", "HKDEBUG");
            loginServerWindow.SetActive(false);

            bool isShow = false;
            btnsdkCancel.gameObject.SetActive(isShow);
            btnsdkLogin.transform.localPosition = isShow ? new Vector3(-200, -50, 0) : new Vector3(0, -50, 0);
            SdkWindow.gameObject.SetActive(true);
        }
    }

    private void Awake()
    {
        // Called with no callbacks, so loading starts as soon as the window wakes; a failure here
        // only shows the tip.
        initServerList();

        for (int i = 0; i < serverList.Length; i++)
        {
            // Each slot's click handler reads the slot's name, which onClickGoupServer sets to the
            // server number.
            UIEventListener.Get(serverList[i].gameObject).onClick = OnClickServer;
            serverList[i].gameObject.SetActive(false);
        }

        UIEventListener.Get(updateWinClose).onClick += CloseUpdateWindow;

        UIEventListener.Get(btnSelectClose).onClick += closeSelectServerWindow;
    }

    /// <summary>
    /// With fewer than 15 servers, the recommended group and the "1-N" group both start at server
    /// 1. Otherwise the recommended group starts 14 below the newest server. Example: 40 servers
    /// give a recommended group starting at 26 (showing 26-40), then (40+14)/15 = 3 groups labelled
    /// 1-15, 16-30 and 31-40.
    /// </summary>
    private void initGroupServerList()
    {
        if (serverInfos.Count < serverGroupCount)
        {
            currTuiJianServerGroup = cloneBigServerNone(1, "推荐服务器");

            onClickGoupServer(currTuiJianServerGroup);

            cloneBigServerNone(1, string.Format("{0}-{1}{2}", 1, serverInfos.Count, "服"));
        }
        else
        {
            int groupCount = (serverInfos.Count + serverGroupCount - 1) / serverGroupCount;

            currTuiJianServerGroup = cloneBigServerNone(serverInfos.Count - serverGroupCount + 1, "推荐服务器");

            onClickGoupServer(currTuiJianServerGroup);

            for (int i = 0; i < groupCount; i++)
            {
                int begin = i * serverGroupCount + 1;
                int end = begin + serverGroupCount - 1;
                if (end > serverInfos.Count)
                {
                    end = serverInfos.Count;
                }
                cloneBigServerNone(begin, string.Format("{0}-{1}{2}", begin, end, "服"));
            }
        }

        // Scrolling is turned on only when there are five or more group buttons, so short lists
        // stay fixed in place.
        if (groupServerGrid.GetChildList().Count < 5)
        {
            groupServerGrid.transform.parent.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            groupServerGrid.transform.parent.GetComponent<UIScrollView>().enabled = true;
        }

        groupServerGrid.Reposition();
    }

    /// <summary>
    /// If the list is already loaded, _success runs at once and nothing is fetched. A null or empty
    /// result hides the select window, shows a tip and runs _fail. The second lambda passes the
    /// manager's own failure straight to _fail.
    /// </summary>
    private void initServerList(Action _success = null, Action _fail = null)
    {
        if (serverInfos.Count != 0)
        {
            if (_success != null)
            {
                _success();
            }
            return;
        }

        HKServerInfoManager.GetInstance().LoadServerInfo((List<HKServerInfo> list) =>
        {
            if (list == null || list.Count <= 0)
            {
                selectServerWindow.SetActive(false);
                HKMsgTipsTools.GetInstance().sendRoleMsg("暂时无法获取服务器列表，请稍后再试", false);
                if (_fail != null)
                {
                    _fail();
                }
                return;
            }

            // Re-checked inside the callback so a list that arrived earlier is not replaced, and
            // the groups are not built twice.
            if (serverInfos.Count == 0)
            {
                serverInfos = list;
                serverInfos.Sort();

                InitGroupServerList();
            }

            if (_success != null)
            {
                _success();
            }

        }, () =>
        {
            if (_fail != null)
            {
                _fail();
            }
        });
    }

    /// <summary>
    /// Requires a non-empty serverInfos. The newest server (last after sorting) is used when no id
    /// is saved, or when the saved id is no longer in the list.
    /// </summary>
    public void InitGroupServerList()
    {
        if (!PlayerPrefs.HasKey("LastSelectServer"))
        {
            setLastSelectServer(serverInfos[serverInfos.Count - 1]);
        }
        else
        {
            int ServerId = PlayerPrefs.GetInt("LastSelectServer");
            HKServerInfo lastServerInfo = serverInfos[serverInfos.Count - 1];
            foreach (var item in serverInfos)
            {
                if (item.id == ServerId)
                {
                    lastServerInfo = item;
                    break;
                }
            }
            if (lastServerInfo != null)
            {
                setLastSelectServer(lastServerInfo);
            }
        }

        initGroupServerList();
    }

    /// <summary>
    /// The clone's name holds the group's first server number as text; onClickGoupServer parses it
    /// back with Convert.ToInt32.
    /// </summary>
    private GameObject cloneBigServerNone(int serverid, string name)
    {
        GameObject go = NGUITools.AddChild(groupServerGrid.gameObject, groupServerNoneClone);
        go.SetActive(true);
        go.name = serverid + string.Empty;

        HKSelectGroupServerItem item = go.GetComponent<HKSelectGroupServerItem>();
        item.SetData(serverid, name);

        UIEventListener.Get(go).onClick = onClickGoupServer;

        return go;
    }

    /// <summary>
    /// Moves the group highlight, then fills the slots newest-first: slot i shows server end - i,
    /// and slots below the group's start are hidden. Example: 20 servers and a group starting at 16
    /// give end = min(30, 20) = 20, so slots 0-4 show 20 down to 16 and slot 5 onward are hidden.
    /// </summary>
    private void onClickGoupServer(GameObject obj)
    {
        HKDebug.Log("Click Group Server !!!", "g", "HKDEBUG");
        if (serverList.Length == 0)
        {
            return;
        }

        HKSelectGroupServerItem item = obj.GetComponent<HKSelectGroupServerItem>();

        if (null == item)
        {
            return;
        }
        if (currGroupServerItem == item)
        {
            return;
        }
        if (null != currGroupServerItem)
        {
            currGroupServerItem.SetServerNameLabel(false);
        }
        currGroupServerItem = item;
        spriteGroupSelectd.transform.parent = obj.transform;
        spriteGroupSelectd.transform.localPosition = new Vector3(0, -45, 0);

        currGroupServerItem.SetServerNameLabel(true);
        bool isSelectTuiJianGroup = currTuiJianServerGroup == obj;

        HKDebug.Log("点击列表" + obj.name, "g", "HKDEBUG");
        HKDebug.Log("如果在这附近崩了，请把AOT填写上:nrgctx-trampolines=8096,nimt-trampolines=8096,ntrampolines=4048", "g", "HKDEBUG");

        int serverid = System.Convert.ToInt32(obj.name);
        int end = serverid + serverGroupCount - 1;
        if (end > serverInfos.Count)
        {
            end = serverInfos.Count;
        }

        int selectIndex = 0;
        for (int i = selectIndex; i < serverList.Length; i++)
        {
            if (end - i >= serverid)
            {
                int newServerId = end - i + selectIndex;
                HKSelectServerItem item1 = serverList[i];
                item1.gameObject.name = newServerId + string.Empty;
                item1.gameObject.SetActive(true);
                HKServerInfo hkServer = serverInfos[newServerId - 1];
                item1.SetData(newServerId, hkServer.name, GetSpriteNameByState(hkServer.state), hkServer);

                // Reference comparison, so the selection marker lands only on the exact
                // HKServerInfo object that is currently selected.
                if (_currSelectHkServerInfo == hkServer)
                {
                    spriteItemSelected.transform.parent = item1.transform;
                    spriteItemSelected.transform.localPosition = new Vector3(-40, 0, 0);
                }
            }
            else
            {
                serverList[i].gameObject.SetActive(false);
            }
        }

        HKDebug.Log("Loginwindow init...", "g", "HKDEBUG");
    }

    public void OnClickServer(GameObject gameobj)
    {
        // The slot name was set to the server number, so number - 1 indexes the sorted list.
        int chooseId = System.Convert.ToInt32(gameobj.name);
        setLastSelectServer(serverInfos[chooseId - 1]);

        selectServerWindow.gameObject.SetActive(false);
        if (loginServerWindow != null)
        {
            UpdateLoginButton();
        }
    }

    public void closeSelectServerWindow(GameObject go)
    {
        selectServerWindow.gameObject.SetActive(false);

        if (loginServerWindow != null)
        {
            UpdateLoginButton();
        }
    }


    /// <summary>
    /// Assumes a server is selected, because it reads _currSelectHkServerInfo.id. If no visible
    /// slot holds that server, the marker falls back to slot 0.
    /// </summary>
    private void SetSelectedServerItem()
    {
        HKSelectServerItem item;
        HKSelectServerItem retItem = null;
        for (int i = 0; i < serverList.Length; i++)
        {
            item = serverList[i];
            if (false == item.gameObject.activeInHierarchy)
                continue;
            if (null == item.currServerInfo)
                continue;
            if (_currSelectHkServerInfo.id == item.currServerInfo.id)
            {
                retItem = item;
                break;
            }
        }
        if (retItem == null)
        {
            retItem = serverList[0];
        }
        spriteItemSelected.transform.parent = retItem.transform;
        spriteItemSelected.transform.localPosition = new Vector3(-40, 0, 0);
    }

    /// <summary>
    /// 更新正在维护或者是最新登陆的服务器
    /// </summary>
    /// <param name="hkServer"></param>
    public void setLastSelectServer(HKServerInfo hkServer)
    {
        // Also persisted under "LastSelectServer", so InitGroupServerList reselects this server on
        // the next launch.
        _currSelectHkServerInfo = hkServer;
        PlayerPrefs.SetInt("LastSelectServer", hkServer.id);
        LastSelectServerName.text = hkServer.name;
        window_LastSelectServerName.text = hkServer.name;
        window_LastSelectServerState.spriteName = GetSpriteNameByState(hkServer.state);
        // Places the state icon 45 units to the right of the name label's current width, so it
        // follows names of any length.
        window_LastSelectServerState.transform.localPosition = new Vector3(window_LastSelectServerName.width + 45, window_LastSelectServerState.transform.localPosition.y, 0);

        //sdk登陆相关内容
        sdlLogin_LastSelectServerName.text = hkServer.name;
        sdlLogin_LastSelectServerState.spriteName = GetSpriteNameByState(hkServer.state);
        HKApplicationEvent.GameServerId = hkServer.id;

    }

    /// <summary>
    /// States 103 and every unlisted value share one sprite. State 2 is the value that onLoinGame
    /// and onSDKLoginBtnClicked treat as maintenance.
    /// </summary>
    private string GetSpriteNameByState(int state)
    {
        switch (state)
        {
            case 2:
                return "UI_Login_H";
            case 101:
                return "UI_Login_B";
            case 102:
                return "UI_Login_C";
            case 103:
                return "UI_Login_G";
            default:
                return "UI_Login_G";
        }
    }

    /// <summary>
    /// 服务器维护公告
    /// </summary>
    /// <param name="_text"></param>
    public void SetUpdateInfo(string _text)
    {
        if (updateLabel != null)
        {
            updateLabel.text = _text;
        }
    }

    /// <summary>
    /// Reparents the version display into the given window so it shows together with the notice.
    /// </summary>
    private void SetVersionParent(GameObject go)
    {
        versionObj.parent = go.transform;
    }

    /// <summary>
    /// Closing the notice hands over to UpdateLoginButton, which shows whichever login panel
    /// netLoginType selects.
    /// </summary>
    public void CloseUpdateWindow(GameObject go)
    {
        if (updateWindow != null)
        {
            updateWindow.SetActive(false);
        }

        if (loginServerWindow != null)
        {
            UpdateLoginButton();
        }
    }

    /// <summary>
    /// 点击登陆游戏
    /// </summary>
    public void onLoinGame()
    {
        if (isLoginIng)
        {
            //正在登陆中
            return;
        }

        HKAudioCommon.playSelected();

        if (uiInputs[0].value.Equals(string.Empty))
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("登陆账号不能为空", false);
            return;
        }

        if (uiInputs[1].value.Equals(string.Empty))
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("登陆密码不能为空", false);
            return;
        }

        if (null == _currSelectHkServerInfo)
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("请选择服务器", false);
            return;
        }

        // Any nonzero whiteManNo lets the player enter a server in state 2.
        bool ishaveWhiteName = HKResCheckManager.whiteManNo == 0 ? false : true;
        if (_currSelectHkServerInfo.state == 2 && ishaveWhiteName == false)
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("服务器维护中", false);
            return;
        }
        isLoginIng = true;

        HKWaittingWindowTools.GetInstance().openWaittingWindow("正在进入游戏 ...");

        // Only the username is remembered; the stored password key is deleted, so OnEnable has no
        // password to restore after this.
        PlayerPrefs.SetString("LastUsername", uiInputs[0].value);
        PlayerPrefs.DeleteKey("LastPassword");
        HKDebug.LogOrange("输入的帐号是:" + uiInputs[0].value, "HKDEBUG");
        HKDebug.LogOrange("输入的密码是:******", "HKDEBUG");

        // login() and Update read the address from these statics, not from the selected server.
        HKMsgCodeDefine.GAME_IP = _currSelectHkServerInfo.ip;
        HKMsgCodeDefine.GAME_PORT = _currSelectHkServerInfo.port;
        // Start time for the connection-time log written in Update.
        loginStartTime = Time.time;
        HKAudio.Play("Sound_UI_Fx_LoginButton", 1);
        isSdkLogin = false;
        login();
    }

    /// <summary>
    /// Set to true in OnOpen. The SDK login clears it for one second, and openSelectServerWindow
    /// ignores clicks while it is false.
    /// </summary>
    private bool m_canClickLoginButton;

    public override void OnOpen()
    {
        base.OnOpen();
        m_canClickLoginButton = true;
    }

    /// <summary>
    /// Splits IsHasNewVersionStr on '$', then splits the second part on '#'. If field 1 is "true",
    /// a dialog with field 0 as its text replaces maction. Its button opens field 2 in the App
    /// Store only on the App Store channel and only when there are exactly three fields. If the
    /// string is empty, the method only logs and maction never runs. Example: "a$notice#false" runs
    /// maction.
    /// </summary>
    private void NewVersionCheack(Action maction)
    {
        if (!string.IsNullOrEmpty(HKResCheckManager.IsHasNewVersionStr))
        {
            string[] tempStr = HKResCheckManager.IsHasNewVersionStr.Split('$');
            string[] netarrytips = tempStr[1].Split('#');
            if (netarrytips[1] == "true")
            {
                Action<object> HandleOne = delegate (object i)
                {
                    if (HKSDKUtils.GetInstance().ChannelName.Equals(HKSDKUtils.GetInstance().AppstoreChannelStr) && netarrytips.Length == 3)
                    {
                        HKDebug.Log("将要跳转到苹果资源的资源地址是:" + netarrytips[2], "g", "HKDEBUG");
                        HKSDKUtils.GetInstance().Go2AppPageInAppStore(netarrytips[2]);
                    }
                };

                HKDialogTools.GetInstance().openoOneButtonDialogWindow(HandleOne, netarrytips[0], null);
            }
            else
            {
                maction();
            }
        }
        else
        {
            HKDebug.Log("出问题了，HKResCheckManager.GetInstance().IsHasNewVersionStr 为空", "g", "HKDEBUG");
        }
    }
    /// <summary>
    /// SDK登录按钮
    /// </summary>
    public void onSDKLoginBtnClicked()
    {
        NewVersionCheack(() =>
        {
            if (null == _currSelectHkServerInfo)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("请选择服务器", false);
                return;
            }

            bool ishaveWhiteName = HKResCheckManager.whiteManNo == 0 ? false : true;
            if (_currSelectHkServerInfo.state == 2 && ishaveWhiteName == false)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("服务器维护中", false);
                return;
            }

            if (!m_canClickLoginButton)
            {
                return;
            }


            m_canClickLoginButton = false;
            // Re-enables the button after one second, so taps in quick succession start only one
            // SDK login.
            HKToolsUtil.GetInstance().DelayExecute(1f, () =>
           {
               m_canClickLoginButton = true;
           });
            HKSDKUtils.GetInstance().LoginSDK();
        });

    }

    /// <summary>
    /// 切换账号
    /// </summary>
    public void onSDKCancelBtnClicked()
    {
        // Switches the account first, then runs the same checks and login as the SDK button.
        HKAndroidSDK_GALRINEX.GetInstance().SwitchAccount();
        onSDKLoginBtnClicked();
    }
    /// <summary>
    /// Shows a waiting window while the list loads. Success opens the picker, marks the selected
    /// slot and refreshes the panels; failure only closes the waiting window.
    /// </summary>
    public void openSelectServerWindow()
    {
        if (!m_canClickLoginButton)
        {
            return;
        }
        HKWaittingWindowTools.GetInstance().openWaittingWindow("加载服务器列表...");
        initServerList(() =>
        {
            HKWaittingWindowTools.GetInstance().closeWaittingWindow();
            selectServerWindow.gameObject.SetActive(true);
            SetSelectedServerItem();
            UpdateLoginButton();
        }, () =>
        {
            HKWaittingWindowTools.GetInstance().closeWaittingWindow();
        });
    }

    /// <summary>
    /// SDK登录游戏
    /// </summary>
    /// <param name="userID"></param>
    public void onSDKLoginGame(string userID)
    {
        if (isLoginIng)
        {
            //正在登陆中
            Debug.Log("正在登录中......");
            return;
        }
        userIDGet = userID;
        HKAudioCommon.playSelected();

        isLoginIng = true;

        HKWaittingWindowTools.GetInstance().openWaittingWindow("正在进入游戏...");

        HKMsgCodeDefine.GAME_IP = _currSelectHkServerInfo.ip;
        HKMsgCodeDefine.GAME_PORT = _currSelectHkServerInfo.port;
        loginStartTime = Time.time;
        HKAudio.Play("Sound_UI_Fx_LoginButton", 1);
        isSdkLogin = true;
        login();
    }

    /// <summary>
    /// Only stores the connect result and raises the flag; the dialog or the login request follows
    /// in the next Update.
    /// </summary>
    public void login()
    {
        netstate = HKNetManager.GetInstance().ConnectServer(HKMsgCodeDefine.GAME_IP, HKMsgCodeDefine.GAME_PORT);
        netCallBackOver = true;
    }

    private void Update()
    {
        if (netCallBackOver)
        {
            netCallBackOver = false;
            // On failure, the login lock and the waiting window are cleared so the player can try
            // again.
            if (netstate != 0)
            {
                HKDialogTools.GetInstance().openoOneButtonDialogWindow(null, "网络连接失败,请检查网络然后登录游戏", null);
                isLoginIng = false;
                HKWaittingWindowTools.GetInstance().closeWaittingWindow();
            }
            else
            {
                // Forces debug logging on just for the timing line, then restores the previous
                // setting.
                bool DebugState = HKDebug.IsDebug;
                HKDebug.IsDebug = true;
                HKDebug.Log("Scoket耗时" + (Time.time - loginStartTime) + "秒", "g", "HKDEBUG");
                string account;
                if (isSdkLogin)
                {
                    account = userIDGet;
                }
                else
                {
                    account = uiInputs[0].value;
                }
                //发送账号登录请求
                HKRequestManager.getInstance().reqLoginAccount(account, uiInputs[1].value);
                HKDebug.IsDebug = DebugState;
                isLoginIng = false;
            }
        }


    }

    private void OnEnable()
    {
        // Exactly two inputs are required: index 0 is the account and index 1 is the password.
        if (uiInputs == null || uiInputs.Length != 2)
        {
            HKDebug.LogOrange("界面配置错误，把帐号密码框拖到这里.", "HKDEBUG");
            return;
        }

        if (PlayerPrefs.HasKey("LastUsername"))
        {
            uiInputs[0].value = PlayerPrefs.GetString("LastUsername");
        }
        if (PlayerPrefs.HasKey("LastPassword"))
        {
            uiInputs[1].value = PlayerPrefs.GetString("LastPassword");
        }

        // The maintenance notice is shown first and the login panel is hidden until
        // CloseUpdateWindow runs.
        if (updateWindow != null)
        {
            SetVersionParent(updateWindow);
            updateWindow.SetActive(true);
            loginServerWindow.SetActive(false);
        }

        if (updateLabel != null)
        {
            // Builds the request URL as the notice base plus "?key=" and the asset config version;
            // DisableCache makes sure each open fetches fresh text.
            StringBuilder gmUrl = new StringBuilder(HKResCheckManager.sytelixResGMServerNoticeReturn);
            gmUrl.Append("?key=");
            gmUrl.Append(AssetServerConfig.AssetServerConfigVersion);
            HTTPRequest request = new HTTPRequest(new Uri(gmUrl.ToString()), (req, resp) =>
            {
                // A failed request or an empty body falls back to the bundled "HKAsset/UpdateLog"
                // text.
                if (!HKResCheckManager.GetInstance().CheackBestHttpState(req, resp))
                {
                    if (updateLabel != null)
                    {
                        updateLabel.text = Resources.Load<TextAsset>("HKAsset/UpdateLog").text;
                    }
                    return;
                }
                string _text = string.Empty;
                if (!string.IsNullOrEmpty(resp.DataAsText))
                {
                    _text = resp.DataAsText;
                    HKDebug.Log("_text = " + _text, "g", "HKDEBUG");
                }
                else
                {
                    _text = Resources.Load<TextAsset>("HKAsset/UpdateLog").text;
                }
                // Turns "&nbsp;" into spaces and literal backslash-n pairs into line breaks before
                // display.
                string txt = _text.Replace("&nbsp;", " ");

                txt = txt.Replace(@"\n", "\n");
                if (updateLabel != null)
                {
                    updateLabel.text = txt;
                    // The version is the text after the first 'v', up to the next space, taken
                    // from the unreplaced text. Example: "... v1.2.3 notes" shows "版本  1.2.3".
                    string verStr = _text.Substring(_text.IndexOf("v") + 1);
                    versionLabel.text = "版本  " + verStr.Substring(0, verStr.IndexOf(" "));
                }
            });
            request.DisableCache = true;
            request.Send();
        }

        HKEventSystem.getInstance().broadcastEvent(1036, true);
    }

    public void OnSDKLoinGame()
    {
        HKDebug.Log("点击sdk登录按钮", "g", "HKDEBUG");

    }
}
