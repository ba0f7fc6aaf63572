/*
 * Decodes an opponent's dungeon for an attack. It reads the opponent's id and dungeon level, then
 * a byte count of models. Each model has shared placement fields, followed by either mercenary
 * stats or a trap type, depending on its model type. Every model is merged into a new attack
 * record, which replaces the stored one. The handler then sets the attacking flag and asks for the
 * dungeon level to be loaded through the loading scene.
 */
using HKNetCore;

/// <summary>
/// 101225 佣兵地牢-进攻数据: 回包 i 对手id, b 对手地牢等级, b n × {b 模型类型, i 模型id, b 房间id, s 横排, s 竖排, i 产量,
/// 佣兵: i 配置id, b 星级, s 等级, b 光环id, b 光环等级, 7×i 属性(同101207), str 技能; 陷阱: b 陷阱类型};
/// 存为攻打数据后进入对手的地牢
/// </summary>
public class C101225_DungeonAttckData_Back
{
    public static void parseData()
    {
        HKDungeonAttackData attackData = new HKDungeonAttackData();
        attackData.m_enemyId = HKNetWorkMessageBack.ReadInt();
        attackData.m_dungeonLevel = HKNetWorkMessageBack.ReadByte();
        int count = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < count; i++)
        {
            HKDungeonModelBaseData modelData = new HKDungeonModelBaseData();
            modelData.m_modelType = HKNetWorkMessageBack.ReadByte();
            modelData.m_modelId = HKNetWorkMessageBack.ReadInt();
            modelData.m_roomId = HKNetWorkMessageBack.ReadByte();
            modelData.m_indexH = HKNetWorkMessageBack.ReadShort();
            modelData.m_indexV = HKNetWorkMessageBack.ReadShort();
            modelData.m_gold = HKNetWorkMessageBack.ReadInt();
            // Any model type other than Mercen is read as a trap. Because the branch decides which
            // fields come next, a wrong type shifts every read after it.
            if (modelData.m_modelType == (int)HKDungeonModelData.ModelType.Mercen)
            {
                // 关卡按 m_mercenBaseData 是否为空区分佣兵和机关
                HKMercenBaseData mercenData = new HKMercenBaseData();
                // The mercenary takes the model's id, which is also used to parse its skills.
                mercenData.id = modelData.m_modelId;
                mercenData.configId = HKNetWorkMessageBack.ReadInt();
                mercenData.starServer = HKNetWorkMessageBack.ReadByte();
                mercenData.level = HKNetWorkMessageBack.ReadShort();
                mercenData.haloId = HKNetWorkMessageBack.ReadByte();
                mercenData.haloLevel = HKNetWorkMessageBack.ReadByte();
                mercenData.hp = HKNetWorkMessageBack.ReadInt();
                mercenData.attack = HKNetWorkMessageBack.ReadInt();
                mercenData.defense = HKNetWorkMessageBack.ReadInt();
                mercenData.critical = HKNetWorkMessageBack.ReadInt();
                mercenData.critical_break = HKNetWorkMessageBack.ReadInt();
                mercenData.critical_multiple = HKNetWorkMessageBack.ReadInt();
                mercenData.critical_break_multiple = HKNetWorkMessageBack.ReadInt();
                // The skills arrive as one string, and spellCount is taken from the parsed list.
                mercenData.spellData = CommonTools.GetMercenSpellByStr(mercenData.id, HKNetWorkMessageBack.ReadString());
                mercenData.spellCount = mercenData.spellData.Count;
                // The model is chosen by config id and star level.
                mercenData.model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(mercenData.configId, mercenData.starServer);
                modelData.m_mercenBaseData = mercenData;
            }
            else
            {
                modelData.m_trapType = (HKDungeonNetData.TrapType)HKNetWorkMessageBack.ReadByte();
            }
            attackData.m_dungeonModelData.UpdateHKDungeonModelBaseData(modelData, true);
        }
        // The record and the flag are stored before the load of HKScene_Dungeon is requested.
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonAttackData = attackData;
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_attackDungeon = true;
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_Dungeon", null);
    }
}
