/*
 * Reads one passive skill id and level and broadcasts them with the passive UI refresh event as a
 * two-element int array, id first; nothing is stored here.
 */
using HKNetCore;

public class C100313_PassiveData_BACK
{

    /// <summary>
    /// 所有开启的技能推送
    /// </summary>
    public static void parseData()
    {
        int skillId = HKNetWorkMessageBack.ReadShort();
        int skilllevel = HKNetWorkMessageBack.ReadByte();

        int[] arr = new int[] {skillId, skilllevel};
        HKEventSystem.getInstance().broadcastEvent(HKApplicationDefine.EventKey.E_PassiveSpellUIRefresh, arr);
    }

}
