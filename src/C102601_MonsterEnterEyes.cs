/*
 * Adds a monster that enters view. It reads the monster's ids, dead flag, position, HP and level,
 * adds it through AddMonsterEnterMap and unparents it. It then sets HP and level, turns off root
 * motion, and gives it a fresh HKAi_Behavior. In multi-PVE scenes the monster is flagged as a
 * world monster.
 */
using UnityEngine;
using HKNetCore;

public class C102601_MonsterEnterEyes
{
    public static void parseData()
    {
        int id = HKNetWorkMessageBack.ReadInt();
        int monsterId = HKNetWorkMessageBack.ReadInt();
        // Only a byte of exactly 1 means dead; any other value is treated as alive.
        bool isDead = HKNetWorkMessageBack.ReadByte() == 1 ? true : false;
        float x = HKNetWorkMessageBack.ReadFloat();
        float y = HKNetWorkMessageBack.ReadFloat();
        float z = HKNetWorkMessageBack.ReadFloat();
        int maxHp = HKNetWorkMessageBack.ReadInt();
        int currHp = HKNetWorkMessageBack.ReadInt();
        int level = HKNetWorkMessageBack.ReadShort();

        Vector3 bornPoint = new Vector3(x, y, z);
        // isAdded is computed before AddMonsterEnterMap, so it tells whether this monsterId was
        // already known. Only a first sighting outside a rift sets the focus monster.
        bool isAdded = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(monsterId + string.Empty) != null;
        // 1.Add monster on map
        HKSpriteMonsterL monster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(id, bornPoint, Vector3.zero, monsterId, isDead);

        // 脱离父节点
        monster.transform.parent = null;

        // 2.Set monster lifebar value
        monster.Data.hp_max = maxHp;
        monster.Data.hp = currHp;
        monster.Data.level = level;

        HKDebug.Log("Curr HP = " + currHp + "    Max HP = " + maxHp + "Lv = " + level +"BornPos = "+bornPoint.ToString());
        // 3.Play animation
        monster.animator.applyRootMotion = false;
        
        monster.Behavior = new HKAi_Behavior(monster);
        monster.Behavior.Enter();
        monster.Behavior.RemoveAllSubNodes();
        if (HKApplicationEvent.IsInMultiPVEScene())
        {
            monster.isWorldMonster = true;
            if (!CommonTools.IsInRift()&&!isAdded)
                HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().SetFocusMonster();
        }
    }
}
