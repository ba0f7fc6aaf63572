/*
 * When the loading scene starts, this tears down the city, dialog, stage and common UI roots and
 * the login, role-selection and create-hero windows, then broadcasts LoadingSceneEnter.
 */
using UnityEngine;

public class HKLoading : MonoBehaviour
{
    AsyncOperation asyncOperation;

    public static string loadSceneName = null;
    // Use this for initialization
    void Start()
    {
        HKUIManager.GetInstance().DelRoot(HKUIDefine.RootType.CityUI);
        HKUIManager.GetInstance().DelRoot(HKUIDefine.RootType.DialogUI);
        HKUIManager.GetInstance().DelRoot(HKUIDefine.RootType.GuanQiaUI);
        HKUIManager.GetInstance().DelRoot(HKUIDefine.RootType.CommonUI);
        HKUIManager.GetInstance().DestoryWindow(HKUIDefine.WindowType.SelectRole);
        HKUIManager.GetInstance().DestoryWindow(HKUIDefine.WindowType.CreateHeroWindow);
        HKUIManager.GetInstance().DestoryWindow(HKUIDefine.WindowType.Login);
        // Sent after the teardown, so listeners start from an emptied UI.
        HKEventController.GetInstance().SendGlobleEvent("LoadingSceneEnter", null);
    }
}
