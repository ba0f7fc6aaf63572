/*
 * Reads a count byte and that many passive skill entries (short id, byte level), stores each one
 * through UpdatePassiveData, then broadcasts a single passive UI refresh.
 */
using HKNetCore;

public class C100311_AllPassive_BACK
{

    /// <summary>
    /// 所有开启的被动技能推送
    /// </summary>
    public static void parseData()
    {
        short count = HKNetWorkMessageBack.ReadByte();

        for (int i = 0; i < count; i++)
        {
            int skillId = HKNetWorkMessageBack.ReadShort();
            int skillLevel = HKNetWorkMessageBack.ReadByte();

            HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().UpdatePassiveData(skillId, skillLevel);
        }
        
        HKEventSystem.getInstance().broadcastEvent(HKApplicationDefine.EventKey.E_PassiveSpellUIRefresh, null);
    }

}
