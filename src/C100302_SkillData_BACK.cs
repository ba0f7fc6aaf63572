/*
 * Handles a change to one skill by reading its id, level and key and looking up the skill
 * definition. It then either unlocks the skill in HKUITurnedWindow or broadcasts
 * E_SpellUpgradedIcomeIn with the item. Auto slot filling on HKSpellNetData runs afterwards in
 * every case, even when no definition is found.
 */
using HKNetCore;

public class C100302_SkillData_BACK
{
    /// <summary>
    /// 技能属性变化推送
    /// </summary>
    public static void parseData()
    {
        HKSpellItemData spellItem = new HKSpellItemData();
        spellItem.id = HKNetWorkMessageBack.ReadShort();
        spellItem.level = HKNetWorkMessageBack.ReadByte();
        spellItem.key = HKNetWorkMessageBack.ReadByte();

        //判断该技能是不是职业技能
        HKSpellDataBase spellData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(spellItem.id);
        if (spellData != null)
        {
            // Only occupation ids 1 through 6 take the turned-window path; 0, negative ids and ids
            // of 7 or above broadcast the event instead.
            if (spellData.occupation_id > 0 && spellData.occupation_id < 7)
            {
                HKUITurnedWindow turnedWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUITurnedWindow>(HKUIDefine.WindowType.TrunedWindow, true);
                turnedWindow.SkillUnLock(spellItem);    
            }
            else
            {
                HKEventSystem.getInstance().broadcastEvent(HKApplicationDefine.EventKey.E_SpellUpgradedIcomeIn, spellItem);   
            }
        }
        
        //处理技能格子自动装填
        HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().AutoSpellInlay();
    }

}
