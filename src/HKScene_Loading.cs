/*
 * Opens the loading window on entry, logging and returning if it cannot be opened. It neither
 * calls the base EnterScene nor invokes the load-end callback, and ExitScene does nothing.
 */
using System;
using UnityEngine;

public class HKScene_Loading : HKSceneStateBaseModel
{
    public string loadingAfterSceneName;

    public int loadingAfterSceneId;

    public string uiLoadingBefor = "UI_Loading_";

    public string tip = HKI18NDefine.HKScene_Loading_Tip_1;

    public HKScene_Loading()
        : base()
    {

    }

    //在进入场景前加载资源，并显示加载界面
    public override void EnterScene(string _nextName = null, Action _loadEndEvent = null)
    {
        HKDebug.Log("进入加载场景");
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Lord);
        // Without the window the method returns before reading loadingAfterSceneName.
        if (go == null)
        {
            HKDebug.Log("加载场景为空");
            return;
        }
        HKLordWindow lordBase = go.GetComponent<HKLordWindow>();

        HKDebug.Log("在loading中准备加载场景 = " + loadingAfterSceneName);


    }

    public override void ExitScene()
    {
    }
}
