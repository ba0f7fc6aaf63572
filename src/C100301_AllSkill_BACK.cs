/*
 * Reads a count followed by that many skill records (id, level, key) and hands each one to
 * HKSpellNetData.UpdateSpellData. One UI refresh event is broadcast after the loop.
 */
using HKNetCore;

public class C100301_AllSkill_BACK
{

    /// <summary>
    /// 获取所有已学技能的推送
    /// </summary>
	public static void parseData()
    {
        // The count is a signed byte, so a value of zero or below skips the loop and only the
        // refresh event is sent.
        short count = HKNetWorkMessageBack.ReadSbyte();

        for (int i =0; i < count; i++)
        {
            HKSpellItemData spellItem = new HKSpellItemData();
            spellItem.id = HKNetWorkMessageBack.ReadShort();
            spellItem.level = HKNetWorkMessageBack.ReadByte();
            spellItem.key = HKNetWorkMessageBack.ReadByte();
            HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().UpdateSpellData(spellItem);
        }
        
        HKEventSystem.getInstance().broadcastEvent(HKApplicationDefine.EventKey.E_SpellUIRefresh, null);
    }

}
