/*
 * Handles a message announcing another player's mercenary coming into view. It reads the owner,
 * mercenary, model, halo, grade, team and element fields in wire order, then spawns the mercenary
 * beside its owner through the sprite manager. In multiplayer PvE scenes it also gives the
 * mercenary an AI behavior that follows the owner.
 */
using UnityEngine;

public class C100104_MercenEnterEyes
{
    // Methods
    public static void parseData()
    {
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int mercenId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int mercenModel = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int mercenHaloId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        byte grade = HKNetCore.HKNetWorkMessageBack.ReadByte();
        byte teamid = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKMercenBaseData mercenData = new HKMercenBaseData();
        // The spell model is picked from the model id and grade, so both must be read before this
        // line; the element int follows them in the message.
        mercenData.model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(mercenModel, grade);
        int element = HKNetCore.HKNetWorkMessageBack.ReadInt();
        CommonTools.SetMercenElement(mercenData, element);
        HKDebug.Log(string.Concat(new object[] { "Mercen Enter Eyes 100104 = ownerId = ", id, "    mercenid = ", mercenId, "    mercenModel = ", mercenModel, "mercenHaloId = ", mercenHaloId, "mercen grade = ", grade }), new object[] { "g", "HKDEBUG" });
        // The owner is looked up with its numeric id as a string key; the as-cast yields null when
        // the sprite found is not a HKPlayerL.
        HKPlayerL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(id.ToString()) as HKPlayerL;
        HKMercenL mercenL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddOtherMercenLInInstance(mercenModel, mercenHaloId, hero, mercenId, teamid, grade);
        if (HKApplicationEvent.IsInMultiPVEScene())
        {
            mercenL.MyPlayerL = hero;
            mercenL.Behavior = new HKAi_Behavior(mercenL);
            mercenL.Behavior.Enter();
            // Clearing sub-nodes right after Enter leaves the follow node added next as the
            // behavior's only task.
            mercenL.Behavior.RemoveAllSubNodes();
            mercenL.Behavior.AddSubNode(new HKAi_FllowTarget(mercenL, hero.HKTransform, true));
            HKWorldBossManager.Log(hero.Data.m_name_i18n + "的佣兵：" + mercenL.Data.m_name_i18n + " 出生了");
        }
    }
}
