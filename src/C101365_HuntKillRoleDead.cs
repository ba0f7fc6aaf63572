/*
 * Reads the id of a role that died on the hunt-kill battlefield and passes it to the manager so
 * that role is marked dead.
 */
using HKNetCore;

public class C101365_HuntKillRoleDead
{
    public static void parseData()
    {
		int heroId = HKNetWorkMessageBack.ReadInt ();

		HKDebug.Log(string.Format("101365猎杀战场角色死亡通知：角色id：{0}",heroId),"g", "HKDEBUG");

		HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SetRoleDead (heroId);
    }
}
