/*
 * Two replies about league instances are read from the incoming message in a fixed order and
 * stored in the shared chapter data manager, and then an event is broadcast. The first reply
 * rebuilds the league instance list from a count-prefixed list of ids. The second replaces the
 * single best-pass record, which stays null when the reply carries no data. The reads take the
 * message in sequence, so their order and widths must match what the server sends.
 */
using UnityEngine;
using HKNetCore;
using LitJson;

using jaldatec.events;

public class C101117_InstanceOfLeague_Back
{
	public static void parseData()
	{
        //1117: 公会副本存储成绩返回
        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_instanceOfLeague.Clear();
        short length = HKNetWorkMessageBack.ReadShort();
        for (int i = 0; i < length; i++)
        {
            // Each id arrives as a short and is widened to int, then registered with the flag true
            // and a league id of 0.
            int instanceId = HKNetWorkMessageBack.ReadShort();
            HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().UpgradeInstanceOfLeague(true, instanceId, 0);
        }
        HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1001, null);
	}	
}

public class C101118_InstanceBestPass_Back
{
    public static void parseData()
    {
        //1118: 公会副本当前最快通关时间
        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_InstanceBastPass = null;
        int instanceId = HKNetWorkMessageBack.ReadShort();
        int isHasData = HKNetWorkMessageBack.ReadByte(); //1有数据，0没有
        if (isHasData == 1)
        {
            string playerName = HKNetWorkMessageBack.ReadString();
            int leagueId=HKNetWorkMessageBack.ReadInt();
            string leagueName = HKNetWorkMessageBack.ReadString();
            int passTime = HKNetWorkMessageBack.ReadShort();

            InstanceBestPass bestpass = new InstanceBestPass();
            HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_InstanceBastPass = bestpass;

            bestpass.m_playerName = playerName;
            bestpass.m_leagueName = leagueName;
            bestpass.m_leagueId = leagueId;
            bestpass.m_instanceId = instanceId;
            bestpass.GetPassTimeStr(passTime);

            // This call passes the flag false and the leagueId from the reply, while the list
            // reply passes true and 0.
            HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().UpgradeInstanceOfLeague(false, instanceId, leagueId);
        }
        HKEventSystem.getInstance().broadcastEvent(1145, null);
    }
}
