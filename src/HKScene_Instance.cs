/*
 * Sets up a dungeon level scene on entry and closes its UI on exit. EnterScene runs in a fixed
 * order. It does the base setup, looks up the per-scene logic by scene name, and opens UI roots
 * and windows, then handles pool warm-up and audio. Only when HKGuanQiaPlay already holds level
 * data does it go on to load the level, preload drops, reset the hero, start optional auto-fight
 * and fire the scene logic's entry event. GetInstanceLogicByName supplies the object used for both
 * the camera setup and that entry event. ExitScene closes the two roots opened on entry and clears
 * HeroInstance before the base exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKScene_Instance : HKSceneStateBaseModel
{
    static System.Action m_callback = null;
    static HKToolsUtil.DelayExecuteHandle delayClearCallBack;

    public HKScene_Instance()
        : base()
    {
    }

    public override void EnterScene(string _nextName = null, System.Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, _loadEndEvent);
        HKDebug.Log("next name = " + _nextName + "  scene name = " + this.sceneName);

        //进入副本 剧情结束
        HKEventSystem.getInstance().broadcastEvent(1086, null);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveNavComponent();

		// Null for any scene name other than the three handled in GetInstanceLogicByName; the same
		// object serves the camera call here and EnterInstanceEvent further down.
		HKInstance_Base instanceLogicSecditor = GetInstanceLogicByName(this.sceneName);
        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
        Camera camera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        if (instanceLogicSecditor != null && null != camera)
        {
            instanceLogicSecditor.MainCameraExecute(camera);
        }

        HKUIXiHun.isWork = true;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BossNameHPWinow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BossNameHPWinow, true);

        HKSpriteUI.PushObjtoPool();//释放血条池子内的血条对象

        //创建需要的所有对象池

        //伤害数字
        for (int i = 0; i < 10; i++)
        {
            // Ten calls, each with a damage of 1, all made at entry before any combat starts.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui.ShowAttackNum(new HKDamage.DamHandle() { damNum = 1 });
        }

        //加载技能音效资源
        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKAudioManagePrefab/HKAC_Hero_Spell");

        HKAudio.SetAudioEffectVolum(HKCommondSetting.AduioVolum); //音效大小设置为存储数据

        // Without level data the method stops here: no level load, no drop preload, no auto-fight
        // and no call to _loadEndEvent from this method.
        if (HKGuanQiaPlay.Instance.data == null)
        {
            HKDebug.LogOrange("副本加载失败.在进入副本之前，需要先像服务器申请数据" + ",搞基不搞？");
            return;
        }

        HKGuanQiaPlay.Instance.LordGuanQia((int)HKGuanQiaPlay.Instance.data.guanQiaId);

        HKUIBlackWindow.SetBlackWindow(1, () =>
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        },true);

        PreLoadDrops(); //预加载掉落物品模型
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().SetProgressWindow(); //开启任务进度窗口

        //变形选择栏
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().InitWindow(HKUIDefine.WindowType.BianShenControlWindow);

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.PlaySpell(-918, 0);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ClearAllSpellCD();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui.Init(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero);

        if (HKCommondSetting.IsHeroAutoInstance)
        {
            // Auto-fight starts 2 seconds after entry, and only when IsHeroAutoInstance is set.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, () =>
            {
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ToAutoFightInInstance();
            });
        }
        
       
        // ExitScene resets HeroInstance to false, so this Init runs only if the flag is set again
        // before the next entry.
        if (HKDevSystemConfig.HeroInstance)
        {
            HKSingletonMonoBehaviour<HKUltimateChallengeManager>.GetInstance().Init();
        }


        if (instanceLogicSecditor != null)
        {
            instanceLogicSecditor.EnterInstanceEvent();
        }

        if (this.sceneName == "HKInstance_C1S1") { HKToolsUtil.GaeaStageEvent("Loading-C1S1-End"); }
        if (_loadEndEvent != null)
        {
            _loadEndEvent();
        }
        // Runs after the load-end callback, as the last step of entry.
        HKSingletonMonoBehaviour<HKGuideInstanceHelper>.GetInstance().AddLordTrap();
    }
	
	//预加载掉落物品
    void PreLoadDrops()
    {
        // Needs HKGuanQiaPlay data; EnterScene calls this only after its null check. Drop ids with
        // no item data are skipped, so the array can be shorter than AllDrops, and it is empty
        // when there are no drops.
        List<HKItemDataBase> dropItemList = new List<HKItemDataBase>();
        HKItemDataBase itemBase = null;
        foreach (Item item in HKGuanQiaPlay.Instance.data.AllDrops)
        {
            itemBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.id);
            if (itemBase != null)
            {
                dropItemList.Add(itemBase);
            }
        }
        HKDroper.PreLoadDropeItem(dropItemList.ToArray());
    }

    /// <summary>
    /// Closes the roots in the reverse of the order EnterScene opened them.
    /// </summary>
    public override void ExitScene()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseRoot(HKUIDefine.RootType.CommonUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseRoot(HKUIDefine.RootType.GuanQiaUI);
        HKDevSystemConfig.HeroInstance = false;
        base.ExitScene();
    }

    /// <summary>
    /// Hides the show animations of BianShenControlWindow and of the FightButton window's child
    /// named anmitions, each only while that window is open.
    /// </summary>
    void ShowUiAnimation()
    {
        HKUIBianShenControlWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIBianShenControlWindow>(HKUIDefine.WindowType.BianShenControlWindow);
        if (window != null && window.IsOpen)
        {
            window.uiShowAnimation.show(false);
        }
        HKUIWindowBase fightButtonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIWindowBase>(HKUIDefine.WindowType.FightButton);
        Transform windowTrans = fightButtonWindow.transform.FindChild("anmitions");
        if (windowTrans != null && fightButtonWindow.IsOpen)
        {
            HKUIShowAnimation uiShow = windowTrans.gameObject.GetComponent<HKUIShowAnimation>();
            uiShow.show(false);
        }
    }
    
	/// <summary>
	/// Builds a new logic object on every call for HKInstance_C4S4, HKInstance_C4S1 or
	/// HKInstance_C4S2. A null or empty name returns null, as does any other name.
	/// </summary>
	public static HKInstance_Base GetInstanceLogicByName(string _sceneName)
    {
        if (string.IsNullOrEmpty(_sceneName))
        {
            return null;
        }

        if (_sceneName == "HKInstance_C4S4")
        {
            return new HKInstance_C4S4(_sceneName);
        }
        else if (_sceneName == "HKInstance_C4S1")
        {
            return new HKInstance_C4S1(_sceneName);
        }
        else if (_sceneName == "HKInstance_C4S2")
        {
            return new HKInstance_C4S2(_sceneName);
        }
        return null;
    }
}
