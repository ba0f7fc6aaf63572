/*
 * Reads the arena map id, the hero's entry point and the opponent's name, power, level and
 * occupation. The point is stored on the test scene and the opponent on the 1v1 manager, and then
 * the match flag is read and the manager is signalled. Each read takes the next value, so the
 * order must match the message.
 */
using UnityEngine;
using HKNetCore;

public class C_101302_EnterJingjiChang {

    public static void parseData()
    {
        // 玩家进入献血对决
        int mapId = HKNetCore.HKNetWorkMessageBack.ReadInt();  
        Vector3 point1_Hero = Vector3.zero;
        // Coordinates are read as integers, so the entry point always lands on whole units.
        point1_Hero.x = HKNetWorkMessageBack.ReadInt();
        point1_Hero.y = HKNetWorkMessageBack.ReadInt();
        point1_Hero.z = HKNetWorkMessageBack.ReadInt();

        HKScene_1V1Test.heroEnterPoint = point1_Hero;
        HKJingJiChang1V1Define.RoelInfo enemyInfor = new HKJingJiChang1V1Define.RoelInfo();
        enemyInfor.Name = HKNetCore.HKNetWorkMessageBack.ReadString(); 
        enemyInfor.Power = HKNetCore.HKNetWorkMessageBack.ReadInt();
        enemyInfor.Level = HKNetCore.HKNetWorkMessageBack.ReadShort();
        enemyInfor.occ = HKNetCore.HKNetWorkMessageBack.ReadByte();

        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().EnemyInfo = enemyInfor;
        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().isMacth = HKNetCore.HKNetWorkMessageBack.ReadBool();  
        HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().Matched_Back();   
	}
}
