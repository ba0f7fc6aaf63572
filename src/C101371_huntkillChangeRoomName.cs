/*
 * Reads the id of a hero who has entered the battlefield scene and asks the manager to change that
 * hero's room name.
 */
using HKNetCore;
public class C101371_huntkillChangeRoomName
{
    // 成功进入了猎杀战场的场景,并执行修改名字
    public static void parseData()
    {
		int heroId = HKNetWorkMessageBack.ReadInt ();
		HKDebug.Log (string.Format ("角色成功进入猎杀战场场景并修改名字：角色id:{0}", heroId), "g", "HKDEBUG");
		HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance ().ChangeRoomName (heroId);
    }
}
