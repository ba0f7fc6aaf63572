/*
 * Shows three kinds of tips. System messages scroll across a panel a set number of times. Role
 * messages are spawned from a pool, rise and fade out. Power changes show a label, a sign sprite
 * and a particle effect. setSystemMsg calls itself from each scroll's finish callback with one
 * fewer loop; at zero it hides the panel when no system message is waiting in HKMsgTipsTools,
 * otherwise it runs the action. Role messages count as playing for 0.6 seconds after each start. A
 * power tip resets after 1.5 seconds unless a newer one has replaced it, then asks HKMsgTipsTools
 * to send the next waiting one.
 */
using UnityEngine;
using System;

public class HKMsgTipsWindow : HKUIWindowBase
{
    public GameObject sys_panel_obj;
    public UILabel sys_msg_txt;
    public GameObject itemMsgClone;
    public UILabel labelChangePower;
    public UISprite[] spriteChangePower;
    public ParticleSystem[] particleChangePower;

    [HideInInspector]
    public int currPowerValue;
    private Vector2 panel_size;
    [HideInInspector]
    public bool sysMsgIsView = false;
    [HideInInspector]
    public float roleMsgLastShowTime;
    public float speed = 10;      //系统每秒移动的速度
    float roleMsgPlayTime = 1.8f;//人物tips往上面移动持续的时间
    float roleMsgShowIntervalTime = 0.6f;//人物tips的展示间隔时间

    // Use this for initialization
    void Start()
    {
        UIPanel sysPanel = sys_panel_obj.GetComponent<UIPanel>();
        // The view width sets where scrolling text starts (x = width) and where it ends (x =
        // -width).
        panel_size = sysPanel.GetViewSize();
    }

    /// <summary>
    /// 系统消息是否在展示
    /// </summary>
    /// <returns></returns>
    public bool hasSysMsgView()
    {
        return sysMsgIsView;
    }

    /// <summary>
    /// 角色信息是否在展示
    /// </summary>
    /// <returns></returns>
    public bool hasRoleMsgView()
    {
        // Example: last shown at 9.7, now 10.0, so 0.3 < 0.6 and a role message still counts as
        // showing.
        return (Time.time - roleMsgLastShowTime) < roleMsgShowIntervalTime;
    }

    /// <summary>
    /// 设置系统消息，action是展示完成后做的操作
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="action"></param>
    public void setSystemMsg(string msg, int loopCount, Action action)
    {
        HKAudioCommon.playSysMsg();
        sysMsgIsView = true;//系统消息正在播放消息，为了区别与其他的消息的播放
        if (loopCount <= 0)
        {
            sysMsgIsView = false;
            //为了在队列中最后几个消息能播放完成才关闭ui面板添加判断
            if (!HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().isWaitSysMsg())
            {
                sys_panel_obj.gameObject.SetActive(false);
            }
            else if (action != null)
            {
                action();
            }
            return;
        }
        // With a width of 800, the text moves from x = 800 to x = -800, and y from -6 to 0. speed
        // is passed to TweenPosition.Begin as the tween's duration in seconds.
        sys_msg_txt.transform.localPosition = new Vector3(panel_size.x, -6, 0);
        sys_msg_txt.text = msg;
        sys_panel_obj.SetActive(true);
        TweenPosition.Begin(sys_msg_txt.gameObject, speed, new Vector3(-(panel_size.x), 0, 0), false).SetOnFinished(
        () =>
        {
            loopCount--;
            // A loopCount of 2 scrolls the text twice, and the third call takes the stop branch.
            setSystemMsg(msg, loopCount, action);
        });
    }

    /// <summary>
    /// 角色信息提示
    /// </summary>
    /// <param name="msg"></param>
    public void setRoleMsg(string msg)
    {
        roleMsgLastShowTime = Time.time;//战斗模块正在播放消息，为了区别与其他的消息的播放
        HKAudioCommon.playSysMsg();
        // The pooled copy takes the template's parent, scale and position so it looks like the
        // template. It is despawned back to the pool when its fade finishes.
        GameObject roleMsg = EZ_Pooling.EZ_PoolManager.Spawn(itemMsgClone.transform, Vector3.zero, Quaternion.identity).gameObject;
        roleMsg.transform.parent = itemMsgClone.transform.parent;//3.5版本有必要设置父子节点进行缩放位置正确显示
        roleMsg.transform.localPosition = itemMsgClone.transform.localPosition;
        roleMsg.transform.localScale = itemMsgClone.transform.localScale;
        roleMsg.transform.position = itemMsgClone.transform.position;
        roleMsg.SetActive(true);
        UIPanel roleMsgPanel = roleMsg.GetComponent<UIPanel>();
        roleMsgPanel.alpha = 1;
        Transform tran = roleMsg.transform.FindChild("bg/msg_lab");
        UILabel lableMsg = tran.gameObject.GetComponent<UILabel>();
        lableMsg.text = msg;
        UISprite bgMsgSprite = roleMsg.transform.FindChild("bg").GetComponent<UISprite>();
        // The background gets 100 units of padding past the label. A 320-wide label on a 300-wide
        // background widens it to 420. It is only ever widened, so a pooled instance keeps its
        // larger width.
        if (lableMsg.width + 100 > bgMsgSprite.width)//背景框超出了现在的尺度
        {
            bgMsgSprite.width = lableMsg.width + 100;
        }
        // Starts at 35% of screen height and rises toward 60% over 1.8 seconds while alpha fades
        // to 0.
        Vector3 firstMsgPos = new Vector3(0, Screen.height * 0.35f, 0);
        roleMsg.transform.localPosition = firstMsgPos;
        TweenPosition.Begin(roleMsg, roleMsgPlayTime, new Vector3(0, 0 + Screen.height * 0.6f, roleMsg.transform.position.z), false);
        TweenAlpha.Begin(roleMsg, roleMsgPlayTime, 0).SetOnFinished(() =>
        {
            EZ_Pooling.EZ_PoolManager.Despawn(roleMsg.transform);
        });
    }

    public void setPowerChangeMsg(int _currPower, int _addPower, bool isAdd)
    {
        ResutPowerMsg();//重置角色战力显示的状态；
        HKAudioCommon.playSysMsg();
        currPowerValue = _currPower;
        labelChangePower.gameObject.SetActive(true);
        int index = isAdd ? 0 : 1;//index 0 加   1 减少
        spriteChangePower[index].gameObject.SetActive(true);
        labelChangePower.text = string.Format("{0}{1}", isAdd ? "[01E6A3]+" : "[FF0000]", _addPower);//角色战力的tip 效果 大部分都是+
        ParticleSystem particle = particleChangePower[index];
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(particle, true);//设置了 开始 结束时间
        // Passing _currPower lets the delayed reset tell whether a newer power tip has taken over.
        HideChangePowerEffect(particle, index, _currPower);
    }


    /// <summary>
    /// 1.5秒后隐藏变化的战力的tips
    /// </summary>
    /// <param name="particle"></param>
    /// <param name="index"></param>
    void HideChangePowerEffect(ParticleSystem particle, int index, int _currPower)
    {
        vp_Timer.In(1.5f, () =>//延迟1.5秒，关闭
        {
            // Example: tips for 1000 and then 1200 within 1.5 seconds. The first timer sees 1200 ≠
            // 1000 and returns, so only the second timer resets and sends the next tip.
            if (currPowerValue != _currPower)
            {
                return;
            }
            ResutPowerMsg();//重置战力值；
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendWaitPowerMsg();
        });
    }

    public void ResutPowerMsg()
    {
        labelChangePower.gameObject.SetActive(false);
        // Expects both arrays to hold at least two entries, one for each direction.
        for (int i = 0; i < 2; i++)
        {
            spriteChangePower[i].gameObject.SetActive(false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(particleChangePower[i], false);
        }
    }

    public bool IsPlayPowerMsg(bool isAdd)
    {
        // Here isAdd true checks slot 1 and false checks slot 0. The method returns false while
        // that sprite is visible.
        int index = !isAdd ? 0 : 1;
        if (spriteChangePower[index].gameObject.activeInHierarchy)
        {
            return false;
        }
        return true;
    }
}
