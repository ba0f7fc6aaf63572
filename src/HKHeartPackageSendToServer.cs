/*
 * Watches the ping every frame and switches the game between a paused "bad network" state and
 * normal play. waitingHeart acts as the latch: when it is false and the ping exceeds 5000,
 * netBreak pauses; when it is true and the ping is back under that, netRecovery resumes. stop sets
 * the latch to true, so after Init the first frame with an acceptable ping runs netRecovery.
 */
using UnityEngine;

public class HKHeartPackageSendToServer : HKSingletonMonoBehaviour<HKHeartPackageSendToServer>
{
    /// <summary>
    /// Set only when netBreak hid an open joystick, so netRecovery reopens the joystick panel only
    /// in that case.
    /// </summary>
    public bool isCloseJoyWindow;

    public bool waitingHeart;

    public void Init()
    {
        HKRequestManager.isNetCloseed = false;
        if (!PingValueUtil.Instance.isStart())
        {
            PingValueUtil.Instance.start();
        }
        this.isCloseJoyWindow = false;
    }

    public void stop()
    {
        PingValueUtil.Instance.stop();
        this.isCloseJoyWindow = false;
        this.waitingHeart = true;
    }

    private void Update()
    {
        PingValueUtil instance = PingValueUtil.Instance;
        if (!instance.isStart())
        {
            return;
        }
        // Ping is only judged while the reconnection state is NONE (connected, not reconnecting), so a real disconnect is
        // left to the reconnection logic.
        if (HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().state != HKApplicationDefine.NetReconnectionType.NONE)
        {
            return;
        }
        if (!HKRequestManager.isNetCloseed && !HKNetManager.GetInstance().getConnectState())
        {
            HKRequestManager.sendMsgFail();
            return;
        }
        // Example: with no reply 6 seconds after the last send, getPingValue returns about 6000
        // and isSlow is true, so netBreak runs if the latch is not already set. A value of 0, as
        // right after start, never counts as slow.
        int differenceValue = instance.getDifferenceValue();
        double pingValue = instance.getPingValue();
        bool isSlow = pingValue != 0.0 && instance.getPingValue() > 5000.0;
        if (this.waitingHeart && !isSlow)
        {
            this.netRecovery();
            return;
        }
        if (!this.waitingHeart && isSlow)
        {
            this.netBreak();
            return;
        }
    }

    private void netBreak()
    {
        this.waitingHeart = true;
        if (HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen())
        {
            this.isCloseJoyWindow = true;
            HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().Hide(true);
        }
        if (CommonTools.IsInShilian())
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SkillCDTimePause(false, false);
        }
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow("网络信号不好 :( ");
        HKAi_Behavior.MonsterAi = false;
        if (!HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse))
        {
            HKDebug.Error("游戏暂停失败，请查询原因。", "HKDEBUG");
        }
    }

    private void netRecovery()
    {
        this.waitingHeart = false;
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        if (this.isCloseJoyWindow)
        {
            this.isCloseJoyWindow = false;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
        }
        if (CommonTools.IsInShilian())
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SkillCDTimePause(true, false);
        }
        HKAi_Behavior.MonsterAi = true;
        // Play resumes only if the hero is alive and the level is not marked passed
        // (isPassCensorship != 1). Otherwise the pause set by netBreak stays in place.
        if (!HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.IsDead() && (HKGuanQiaPlay.Instance.data == null || HKGuanQiaPlay.Instance.data.isPassCensorship != 1))
        {
            HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
        }
    }
}
