/*
 * Singleton component that holds the logged-in account's name, password, ID and selected server ID
 * behind plain get/set properties, plus a public role count starting at 0. Nothing here validates
 * or persists the values, so whatever a caller assigns last is what every other reader sees.
 */
using UnityEngine;


public class HKAccountData : HKSingletonMonoBehaviour<HKAccountData> {
    /// <summary>
    /// 账号名字
    /// </summary>
    private string accountName;
    /// <summary>
    /// 账号密码
    /// </summary>
    private string accountPwd;
    /// <summary>
    /// 账号ID
    /// </summary>
    private string accountID;
    /// <summary>
    /// 拥有角色数量
    /// </summary>
    public int roleNum = 0;
    /// <summary>
    /// 所选服务器ID
    /// </summary>
    private int serverId;

    public string AccountName {
        get { return accountName; }
        set { accountName = value; }
    }

    public string AccountPwd {
        get { return accountPwd; }
        set { accountPwd = value; }
    }

    public string AccountId {
        get { return accountID; }
        set { accountID = value; }
    }

    public int ServerId {
        get { return serverId; }
        set { serverId = value; }
    }
}
