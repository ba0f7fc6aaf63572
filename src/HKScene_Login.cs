/*
 * Sets up the login scene. It opens the no-game UI root, then either starts a role-list request
 * when a hero switch is pending or calls the load-end callback. After that it creates the spell
 * audio and listener objects, forces quality level 2 and plays the login music. ExitScene lowers
 * quality to level 1 before the base exit.
 */
using System;
using UnityEngine;

public class HKScene_Login : HKSceneStateBaseModel
{
    public HKScene_Login()
        : base()
    {
    }

    public override void EnterScene(string _nextName = null, Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, _loadEndEvent);

        HKDebug.Log("进入登录场景");

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.NoGameUI);

        HKDebug.Log("开始进入黑屏");

        if (HKApplicationEvent.isSwithHero)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseRoot(HKUIDefine.RootType.ProcessUI);
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow("正在请求角色列表，请稍后");
            HKRequestManager.getInstance().reqRoleList();
            // Cleared after the request so the next entry takes the callback path instead.
            HKApplicationEvent.isSwithHero = false;
        }
        else
        {
            if (_loadEndEvent != null)
            {
                _loadEndEvent();
            }
        }

        GameObject _HKAC_Hero_Spell = UnityEngine.Object.Instantiate(Resources.Load("HKAudioManagePrefab/HKAC_Hero_Spell")) as GameObject;
        if (null != _HKAC_Hero_Spell)
        {
            // Removes the (Clone) suffix that Unity adds to the names of instantiated objects.
            _HKAC_Hero_Spell.name = "HKAC_Hero_Spell";
        }

        //强制出中等画质
        UnityEngine.QualitySettings.SetQualityLevel(2);

        
        UnityEngine.Object.Instantiate(Resources.Load("HKOther/HKAudioListener"));

        //播放BGM
        HKAudio.PlayMusic("Audio_Login_BG",0.8f);
    }

     public override void ExitScene()
    {
         UnityEngine.QualitySettings.SetQualityLevel(1);
         base.ExitScene();
    }
}
