/*
 * Reads a request type and two level flags, combines the flags into one reset level type, and
 * passes both values to HKGuildNetData.
 */
using UnityEngine;

public class C_101344_GuildBossResetLevel_Back
{
	public static void parseData()
	{
		int requestType = HKNetCore.HKNetWorkMessageBack.ReadByte();
		bool isSetLevel = (HKNetCore.HKNetWorkMessageBack.ReadByte() == 1);
		bool isSetSuperLevel = (HKNetCore.HKNetWorkMessageBack.ReadByte() == 1);
		// Super takes precedence: both flags set give 2, only the level flag gives 1, and neither
		// gives 0; the value is cast to GuildBossResetLevelType.
		int resetLevelType = isSetSuperLevel ? 2 : isSetLevel ? 1 : 0;
		HKDebug.Log(string.Format("-101344,公会boss重置进度返回，请求类型;{0},关卡进度类型:{1}", requestType == 1 ? "请求界面" : "重置关卡进度",
			resetLevelType == 0? "没设置过" : resetLevelType == 1?"正常":"超级"), "g", HKDebug.HKDEBUG);
		
		HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GuildBossResetLevelBack(requestType,(CommonTools.GuildBossResetLevelType)resetLevelType);
	}
}
