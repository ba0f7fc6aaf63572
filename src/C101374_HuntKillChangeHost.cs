/*
 * Reads one user id and passes it to the hunt kill manager's host change.
 */
using HKNetCore;

public class C101374_HuntKillChangeHost
{
	public static void parseData()
	{
		int uid = HKNetWorkMessageBack.ReadInt();
		HKHuntKillManager.GetInstance().ChangeHostRole(uid);
	}
}
