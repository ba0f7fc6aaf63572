/*
 * Reads the attacker and victim ids as integers and the kill count as one byte, logs them, then
 * shows the kill tip with all three.
 */
using HKNetCore;

public class C101379_HuntKillKilledTips
{
	public static void parseData()
	{
		int attackUid = HKNetWorkMessageBack.ReadInt();
		int killedUid = HKNetWorkMessageBack.ReadInt();
		int killCount = HKNetWorkMessageBack.ReadByte();
		HKDebug.Log(string.Format("101379猎杀击杀提示：击杀者：{0}，被击杀者：{1}，击杀数量：{2}",attackUid, killedUid, killCount));
		HKHuntKillManager.GetInstance().ShowKilledTips(attackUid, killedUid,killCount);
	}
}
