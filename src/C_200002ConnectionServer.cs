/*
 * Moves the game to another server: the address and key are read, the current connection is
 * closed, and a new one is opened. When ConnectServer returns 0, the game is flagged as
 * cross-server and a login request is sent with the account id, the key and the hero's id.
 */
using UnityEngine;
using HKNetCore;

public class C_200002ConnectionServer
{
    public static void parseData()
    {
        string IP = HKNetWorkMessageBack.ReadString();
        int port = HKNetWorkMessageBack.ReadInt();
        int timeStamp = HKNetWorkMessageBack.ReadInt();
        int sendKey = HKNetWorkMessageBack.ReadInt();


        //关掉原来连接
        HKNetManager.GetInstance().closeServer();
        //打开新的连接
		int flag = HKNetManager.GetInstance().ConnectServer(IP, port);
		if(flag == 0)
        {
            HKApplicationEvent.gameConnectionFlag = HKApplicationDefine.HKServerFlag.AcrossServer;
            int playerId = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id;

            HKRequestManager.getInstance().reqLoginAccrossServer(HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountId, sendKey, playerId);
        }
    }
}
