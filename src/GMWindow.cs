/*
 * Debug command panel that sends commands to the server. Each send method joins a keyword with its
 * label text, and send2Commd prefixes the result with # before passing it to
 * HKRequestManager.reqGMCommd. sendCommd sends the raw cmmd text the same way and then hides the
 * panel. The log methods turn HKDebug's server logging on or off.
 */
using UnityEngine;



/// <summary>
/// GM管理器
/// </summary>
public class GMWindow : MonoBehaviour
{
    public UILabel gold;
    public UILabel itemid;
    public UILabel itemNum;
    public UILabel diamod;
    public UILabel soule;
    public UILabel sp;

    public UILabel cmmd;
    

    /// <summary>
    /// 发送金币消息
    /// </summary>
    public void sendGoldCommd()
    {
        HKDebug.Log("金币GM命令" + 1000,"g");
        send2Commd("ADDGOLD " + gold.text);
    }

    /// <summary>
    /// 发送道具消息
    /// </summary>
    public void sendItemCommd()
    {

        // Id and count are joined by spaces: item 1001 with count 5 sends #ADDITEM 1001 5.
        send2Commd("ADDITEM " + itemid.text + " " + itemNum.text);
    }

    /// <summary>
    /// 发送钻石消息
    /// </summary>
    public void sendDiamodCommd()
    {
        send2Commd("ADDDIAMOD " + diamod.text);

    }

    /// <summary>
    /// 发送灵魂
    /// </summary>
    public void sendSouleCommd()
    {
        send2Commd("ADDSOULE " + soule.text);
        HKDebug.Log("魂值Gm命令" + soule.text,"g");

    }

    /// <summary>
    /// 发送体力
    /// </summary>
    public void sendSPCommd()
    {
        send2Commd("ADDSP " + sp.text);
        HKDebug.Log("体力GM命令" + sp.text, "g");
    }
    /// <summary>
    /// 发送GM命令
    /// </summary>
    public void sendCommd()
    {
        HKRequestManager.getInstance().reqGMCommd("#" + cmmd.text);
        closeWindow();

    }

    public void send2Commd(string value)
    {
        HKRequestManager.getInstance().reqGMCommd("#" + value);
    }

    /// <summary>
    /// 开启log发送到服务器
    /// </summary>
    public void openLogToServer()
    {
        HKDebug.isSendToServer = true;
        HKDebug.requestManager = HKRequestManager.getInstance();
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("开启log->TOServer");

    }

    /// <summary>
    /// 关闭发送到服务器的log
    /// </summary>
    public void closeToServer()
    {
        // The flag and the request manager are cleared together, so HKDebug holds no request
        // manager once logging stops.
        HKDebug.isSendToServer = false;
        HKDebug.requestManager = null;
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("关闭log->TOServer");
    }

    public void closeWindow()
    {
        gameObject.SetActive(false);
    }


}
