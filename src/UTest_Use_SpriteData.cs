/*
 * Debug buttons drawn each OnGUI pass to drive HKGlobleDataManager by hand. Press Init, then Load
 * All, then GetData.
 */
using UnityEngine;
public class UTest_Use_SpriteData : MonoBehaviour
{
    void OnGUI()
    {
        if (GUILayout.Button("HKGlobleDataManager.Init"))
        {
            HKGlobleDataManager.GetInstance().Init();
        }

        if (GUILayout.Button("HKGlobleDataManager.Load All"))
        {

            // LoadAllData is an iterator, so it has to run through StartCoroutine to do anything.
            HKGlobleDataManager.GetInstance().StartCoroutine(HKGlobleDataManager.GetInstance().LoadAllData());
        }

        if (GUILayout.Button("HKGlobleDataManager.GetData"))
        {
           // Before Init this throws, because no type is bound. If id 1001 was not loaded, data is
           // null and the next line throws.
           UTest_SpriteData data = HKGlobleDataManager.GetInstance().GetData<UTest_SpriteData>(1001);

            HKDebug.Log("sprite data name = "+data.level, "g", "HKDEBUG");
        }
    }
}
