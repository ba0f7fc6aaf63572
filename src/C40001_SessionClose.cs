/*
 * Handles a session close from the server. It reads a tip id, records it as the disconnect reason
 * on HKNetReconnection, and shows the tip's text if HKTipMsgDataManager has an entry for that id.
 */
using HKNetCore;

public class C40001_SessionClose
{
    public static void parseData()
    {
        int tipsID = HKNetWorkMessageBack.ReadInt();
        
        HKTipsMsg tipMsg = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(tipsID);

        HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().setNetCutresReason(tipsID);
        // show tips   [服务器主动断开连接。连接关闭，code：%{code}]  
        if (tipMsg != null)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(tipMsg.value,false);    
        }
    }
}
