/*
 * Reads an entry point and two rift scene bytes, stores them, then starts loading the rift scene
 * through the loading scene.
 */
using UnityEngine;
public class C_104002_RiftEnterForDefense_Back
{
    public static void parseData()
    {
        Vector3 temp_point = Vector3.zero;
        temp_point.x = HKNetCore.HKNetWorkMessageBack.ReadFloat();
        temp_point.y = HKNetCore.HKNetWorkMessageBack.ReadFloat();
        temp_point.z = HKNetCore.HKNetWorkMessageBack.ReadFloat();
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().MeanwhileIntoSceneNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().sceneDifficulty = HKNetCore.HKNetWorkMessageBack.ReadByte();
        // HeroEnterPoint and the two bytes are all stored before LoadSceneByLoadingScene is
        // called.
        HKScene_Rift.HeroEnterPoint = temp_point;
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_ShiKongLieXi");
    }
}
