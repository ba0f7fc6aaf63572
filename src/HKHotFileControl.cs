/*
 * Tracks network request/response grouping and drives the client's reconnect cycle after a
 * disconnect. HKNetBackMessagePackage keeps a static table from a request command to the response
 * commands it still waits for, and fires a callback once that list is empty. HKNetReconnection is
 * a singleton that reconnects the socket, logs in again with the stored account, and retries every
 * five seconds until its try count runs out. netCutCloseWindow pauses play and hides UI on
 * disconnect, and reConnectionSuccess undoes that. The shared state field blocks overlapping
 * attempts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HKNetBackMessagePackage
{
    public delegate void RequestMessageAllBackHandle();
    /// <summary>
    /// Keyed by request command; a second registration for the same command makes Dictionary.Add
    /// throw.
    /// </summary>
    public static Dictionary<int, HKNetBackMessagePackage> messagePackageHandleDic = new Dictionary<int, HKNetBackMessagePackage>();

    /// <summary>
    /// Registration is skipped with no error when the response list is null or empty, or the
    /// handler is null.
    /// </summary>
    public static void MessagePackage(int _requestCmd, List<int> _responsCmds, RequestMessageAllBackHandle _handle)
    {

        if (_responsCmds == null || _responsCmds.Count <= 0)
        {
            return;
        }

        if (_handle == null)
        {
            return;
        }

        HKNetBackMessagePackage objPackage = new HKNetBackMessagePackage
        {
            responseCmds = _responsCmds,
            requestAllEvent = _handle,
            requestMessageCmd = _requestCmd
        };

        messagePackageHandleDic.Add(_requestCmd, objPackage);

    }


    private List<int> responseCmds = new List<int>();

    RequestMessageAllBackHandle requestAllEvent;

    private int requestMessageCmd;

    /// <summary>
    /// Each expected response removes one entry from the list; an unexpected one only logs an
    /// error. The handler runs whenever the list is empty after the call, so calls made after it
    /// empties run the handler again.
    /// </summary>
    public void ExecuteBackMessage(int _responseCmd)
    {
        if (responseCmds.Contains(_responseCmd))
        {
            responseCmds.Remove(_responseCmd);
        }
        else
        {
            HKDebug.Error(string.Format("消息打包处理错误，返回的消息号{0}并不在此队列中{1}", _responseCmd, requestMessageCmd), "HKDEBUG");
        }

        if (responseCmds.Count <= 0)
        {
            if (requestAllEvent != null)
            {
                requestAllEvent();
            }
        }
    }
}


public class HKNetReconnection : HKSingletonMonoBehaviour<HKNetReconnection>
{
    public HKApplicationDefine.NetReconnectionType state = HKApplicationDefine.NetReconnectionType.NONE;
    public int netCutresReason = 0;// 掉线原因
    public int joyPanelIsOpen = 0;// 感叹号面板是否是打开的

    /// <summary>
    /// Makes trycount+1 socket attempts in all. With trycount 2, each failed attempt waits five
    /// seconds and calls again with 1 and then 0. A failure at 0 sets RECONNECT_FAILURE and opens
    /// the relogin window.
    /// </summary>
    public void startNetReconnection(int trycount)
    {
        // State stays RECONNECT_SCOKET_ING during the five-second wait, so outside calls are
        // ignored until the coroutine resets it to NONE.
        if (state != HKApplicationDefine.NetReconnectionType.NONE)
            return;
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow("努力的连接中.....");
        HKDebug.Log("正在连接scoketing", "g", "HKDEBUG");
        state = HKApplicationDefine.NetReconnectionType.RECONNECT_SCOKET_ING;
        // A return value of 0 is taken as a successful connection.
        if (HKNetManager.GetInstance().ConnectServer(HKMsgCodeDefine.GAME_IP, HKMsgCodeDefine.GAME_PORT) == 0)
        {
            HKDebug.Log("Scoket连接成功 重新登录中", "g", "HKDEBUG");
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
            state = HKApplicationDefine.NetReconnectionType.RECONNECT_LONGIN_ING;
            // State stays RECONNECT_LONGIN_ING until finishNetReconnection reports the login
            // result.
            HKRequestManager.getInstance().reqLoginAccount(HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountName, HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountPwd);
        }
        else
        {
            if (trycount <= 0)
            {
                state = HKApplicationDefine.NetReconnectionType.RECONNECT_FAILURE;
                HKApplicationEvent.ReloginWindow(false);
                return;
            }
            StartCoroutine(delayReconnection(5, trycount));
        }
    }

    private float uiDialogCameraDepth = 0;
    /// <summary>
    /// Runs on disconnect. It stops monster AI, pauses the level and hides the joystick panel.
    /// Trial skill cooldowns are also paused, other players removed and the hero's server buff list
    /// cleared.
    /// </summary>
    public void netCutCloseWindow()
    {
        HKAi_Behavior.MonsterAi = false;
        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);
        if (HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen())
        {
            // The flag is set only the first time, so repeated disconnects don't hide the panel
            // twice; reConnectionSuccess reads it to reopen the panel.
            if (joyPanelIsOpen == 0)
            {
                HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().Hide(false);
                joyPanelIsOpen = 1;
            }
        }

        if(CommonTools.IsInShilian())
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SkillCDTimePause(false, false);
        }

        // 删除场景内的人员 
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveAllOtherPlayer();

        //UI 预制体的深度 修改为 9
        UnityEngine.Camera cameraDiaLog = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UIDiaLog");

        if (cameraDiaLog != null) {
            // The old depth is stored before the dialog camera is raised to 9.
            uiDialogCameraDepth = cameraDiaLog.depth;
            cameraDiaLog.depth = 9;
            cameraDiaLog.gameObject.SetActive(false);
            cameraDiaLog.gameObject.SetActive(true);
        }
        
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.spriteServerBackBuff.buffList.Clear();
        // Broadcasts event 1086 only while the hero is navigating to a target and the guide
        // sequence is not 46.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.m_navToTarget && HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_currentSeq != 46)
            HKEventSystem.getInstance().broadcastEvent(1086, null);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OfflineEvent();
    }

    public void setNetCutresReason(int code)
    {
        netCutresReason = code;
    }

    /// <summary>
    /// Reverses netCutCloseWindow. It reopens the joystick panel if the flag says it was hidden,
    /// then clears the flag and the disconnect reason. It also resumes monster AI and trial
    /// cooldowns.
    /// </summary>
    public void reConnectionSuccess()
    {
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        HKSDKUtils.GetInstance().CheckToSendFiveStartsActivityToServer();
        HKPayHelper.GetInstance().CheckIAPToSendServer();
        if (joyPanelIsOpen == 1)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
        }
        joyPanelIsOpen = 0;
        HKAi_Behavior.MonsterAi = true;
        netCutresReason = 0;//清空断线原因
        if (CommonTools.IsInShilian())
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SkillCDTimePause(true, false);
        }
        //重置聊天室状态
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ReConnectionSuccess();

        CommonTools.CloseActivityAll();

        if (!HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.IsDead())
        {
            // A living hero resumes the level unless level data exists and is marked as passed.
            if (HKGuanQiaPlay.Instance.data == null || HKGuanQiaPlay.Instance.data.isPassCensorship != 1)
                HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
        }

        if(!HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.IsDead() 
            && HKGuanQiaPlay.Instance.data != null)
        {
            // When the level is in Finish or Clearing, a leave request is sent again.
            if (HKGuanQiaPlay.Instance.data.currentState == GuanQiaState.Finish)//如果胜利了还没发起离开请求，则主动发起离开请求
            {
                HKGuanQiaPlay.Instance.ApplayLeaveGuanQia();
            }
            else if(HKGuanQiaPlay.Instance.data.currentState == GuanQiaState.Clearing)//如果已经进入结算，则先让服务器主动发起结算请求包
            {
                HKGuanQiaPlay.Instance.ApplayLeaveGuanQia();//保险起见：还是发起离开副本请求。如果未在副本中，也没影响
            }
        }

        // UI 预制体的深度 该会原来的
        UnityEngine.Camera cameraDiaLog = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UIDiaLog");
        if (cameraDiaLog != null) {
            // Sets the dialog camera depth to 7 and reactivates its GameObject, as done at
            // disconnect.
            cameraDiaLog.depth = 7;
            cameraDiaLog.gameObject.SetActive(false);
            cameraDiaLog.gameObject.SetActive(true);
        }
    }

    IEnumerator delayReconnection(int seconds, int trycount)
    {
        yield return new WaitForSeconds(seconds);
        // Resetting to NONE first lets the guard in startNetReconnection admit the retry.
        state = HKApplicationDefine.NetReconnectionType.NONE;
        startNetReconnection(trycount - 1);
    }
    /// <summary>
    /// Ends the login step: success returns state to NONE so later disconnects can reconnect, and
    /// failure records RECONNECT_FAILURE.
    /// </summary>
    public void finishNetReconnection(bool isSuccess)
    {
        if (isSuccess)
        {
            state = HKApplicationDefine.NetReconnectionType.NONE;
            HKDebug.Log("重新登录游戏成功!!", "g", "HKDEBUG");


        }
        else
        {
            state = HKApplicationDefine.NetReconnectionType.RECONNECT_FAILURE;
            HKDebug.Log("连接失败!!", "g", "HKDEBUG");
        }
    }
}
