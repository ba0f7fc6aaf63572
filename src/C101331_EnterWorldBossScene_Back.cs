/*
 * Reads the hero's spawn position for the world boss scene and stores it in
 * HKScene_WorldBoss01.EnterPos before logging it and starting the scene load through the loading
 * scene.
 */
using HKNetCore;
public class C101331_EnterWorldBossScene_Back
{
    public static void parseData()
    {
        // 人物出生坐标
        float x = HKNetWorkMessageBack.ReadFloat();
        float y = HKNetWorkMessageBack.ReadFloat();
        float z = HKNetWorkMessageBack.ReadFloat();

        HKScene_WorldBoss01.EnterPos.x = x;
        HKScene_WorldBoss01.EnterPos.y = y;
        HKScene_WorldBoss01.EnterPos.z = z;
        HKWorldBossManager.Log("玩家出生坐标：" + HKScene_WorldBoss01.EnterPos);


        // 加载场景
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_WorldBoss01", null);

    }
}
