/*
 * End-of-run window for a stage. Opening it pauses the stage, stops monster AI and blocks the hero
 * with the Banlock action; closing it undoes all three and restores normal time scale. The back
 * button returns to the city, and the again button retries the same instance if the hero has
 * enough energy for its cost; both close this window first. The instance model looked up in OnOpen
 * is kept for the retry check.
 */
using UnityEngine;

public class HKTimeOutWindow : HKUIWindowBase
{
    public UILabel InfoUiLabel;
    public UIButton backBtn;
    public UIButton againBtn;
    public UIGrid ButtonGrid;
    public UILabel expendLabel;
    HKInstanceModel model;

    public HKTimeOutWindow()
    {

    }
    void Start()
    {
        EventDelegate.Add(backBtn.onClick, OnBtnClick);
        EventDelegate.Add(againBtn.onClick, OnBtnClick);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteBuff.RemoveAllBuff();

        model = null;
        model = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(HKGuanQiaPlay.Instance.data.dituId);
        // If the map's instance model is missing, the window logs an error and returns before
        // pausing, so the stage is not paused and the hero is not blocked.
        if(model == null)
        {
            Debug.LogError("获取不到地图数据.");
            return;
        }

        expendLabel.text = model.cost_physical.ToString();

        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);
        HKAi_Behavior.MonsterAi = false;

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);

        HKAudio.Play("Sound_at_lose", 1f);
    }
    public void SetData(string _info, bool _isOpenButton)
    {
        if(InfoUiLabel != null)
        {
            InfoUiLabel.text = _info;
        }
        againBtn.gameObject.SetActive(_isOpenButton);
        // Repositions the button grid so that hiding the again button leaves no gap.
        ButtonGrid.repositionNow = true;
    }

    public override void OnClose()
    {
        base.OnClose();

        // Time scale is reset here and again in OnBtnClick.
        Time.timeScale = 1;

        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
        HKAi_Behavior.MonsterAi = true;

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
    }

    void OnBtnClick()
    {                
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TimeOutWindow, true);

        Time.timeScale = 1;
        UIButton btn = UIButton.current;
        if (btn == backBtn)
        {
            BackCity();
        }
        else if (btn == againBtn)
        {
            // Without a model there is no cost to check, so a retry falls back to the city.
            if(model == null)
            {
                BackCity();
                return;
            }
            HKDebug.Log("进入副本 id = " + model.id + " 配置id= " + model.defence_instance_config_id);

            // Energy is truncated to int before the comparison. Too little shows a message and
            // returns to the city after one second.
            if ((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.energy < model.cost_physical)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("体力值不足[77e8ef]{0}[-]，无法进入", model.cost_physical), true);

                HKSingletonMonoBehaviour< HKToolsUtil>.GetInstance().DelayExecute(1f,delegate {
                    BackCity();
                });
                return;
            }

            // Leaves the current stage before requesting the retry.
            HKGuanQiaPlay.Instance.ApplayLeaveGuanQia();            
            HKRequestManager.getInstance().reqInstanceTryAgain();
        }


    }

    void BackCity()
    {
        int dituId = HKGuanQiaPlay.Instance.data.dituId;
        var instanceModel = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(dituId);
        HKUIDefine.WindowType openWin = HKUIDefine.WindowType.None;
        // Instance type 1 asks the main screen to reopen the MoreStrong window; any other type, or
        // a missing model, passes None.
        if (instanceModel != null && instanceModel.instance_type == 1)
        {
            openWin = HKUIDefine.WindowType.MoreStrong;
        }

        HKGuanQiaPlay.Instance.ClearGuanQia();
        HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1123, openWin);//添加关闭主界面之后重新打开信息
    }

}
