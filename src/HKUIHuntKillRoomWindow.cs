/*
 * Hunt-kill battlefield HUD with room name labels, role slots, a kill message list and tips. Room
 * labels map index i to room value i + 1. SetData fills the kill messages and then the role slots.
 * CountDownStartFight hides the fight controls, shows timed countdown messages and then restores
 * the controls. OnClose shuts the sub-panels before the base close.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKUIHuntKillRoomWindow : HKUIWindowBase
{
    public UILabel[] labelRoomNames;
    public HKHuntKillRoomItem[] roomItems;
    public HKHuntKillTips huntKillTips;
    public HKHuntKillMsgItem[] items;
    public UISprite spriteKillMsgBG;
    public HKHuntKillAimTips huntkillAimTips;
    public HKMiShiGrade mishiGrade;

    public override void OnOpen()
    {
        SetRoomName();
        base.OnOpen();
    }

    public override void OnClose()
    {
        mishiGrade.Close();
        huntkillAimTips.Close();
        huntKillTips.CloseAll();
        base.OnClose();
    }

    public void CloseKillMsg()
    {
        foreach (var item in items)
        {
            item.gameObject.SetActive(false);
        }
        spriteKillMsgBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// The kill messages are refreshed even when the role count is wrong. The role slots are filled
    /// only when the server list length matches the number of slots exactly.
    /// </summary>
    public void SetData(List<HKHuntKillRoleModel> _list)
    {
        SetKillMsgItem();
        if (roomItems.Length != _list.Count)
        {
            HKDebug.Error("服务器下发猎杀战场场景房间内的角色数量有误", "HKDEBUG");
            return;
        }

        for (int i = 0; i < roomItems.Length; i++)
        {
            HKHuntKillRoomItem item = roomItems[i];
            item.SetData(_list[i]);
        }
    }

    /// <summary>
    /// Marks only the first slot whose hero id matches. The slot's model must be non-null, because
    /// there is no check for null here.
    /// </summary>
    public void SetRoleDead(int _roleId)
    {
        for (int i = 0; i < roomItems.Length; i++)
        {
            HKHuntKillRoomItem item = roomItems[i];
            if (item.currRoomItemModel.heroId == _roleId)
            {
                item.SetRoleDead(true);
                break;
            }
        }
    }

    /// <summary>
    /// Marks every occupied slot in the given room as dead except the surviving hero. It updates
    /// the model flag as well as the slot's display.
    /// </summary>
    public void SetRoleDeadByAliveHeroId(int _AliveRoleId,HKHuntKillDefine.HuntKillRoom _room)
    {
        for (int i = 0; i < roomItems.Length; i++)
        {
            HKHuntKillRoomItem item = roomItems[i];
            if (item.currRoomItemModel != null && item.currRoomItemModel.room == _room && item.currRoomItemModel.heroId != _AliveRoleId)
            {
                item.currRoomItemModel.isDead = true;
                item.SetRoleDead(true);
            }
        }
    }

    public void ResetRoomName()
    {
        for (int i = 0; i < labelRoomNames.Length; i++)
        {
            UILabel label = labelRoomNames[i];
            label.text = string.Format("[c7e8ef]密室[-] {0}", HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetColorRoomName((HKHuntKillDefine.HuntKillRoom)(i + 1)));
        }
    }

    public void SetRoomName()
    {
        for (int i = 0; i < labelRoomNames.Length; i++)
        {
            UILabel label = labelRoomNames[i];
            // Rooms in xuexingRoom get the arena label; the others get the room label with the
            // manager's coloured room name.
            if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().xuexingRoom.Contains((HKHuntKillDefine.HuntKillRoom)(i + 1)))
            {
                label.text = "[c7e8ef]巅峰擂台[-]";
            }
            else
            {
                label.text = string.Format("[c7e8ef]密室[-] {0}", HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetColorRoomName((HKHuntKillDefine.HuntKillRoom)(i + 1)));
            }
        }
    }

    public void ChangeRoomNameBloody(HKHuntKillDefine.HuntKillRoom _room)
    {
        // Room values start at 1, so for example room 2 uses label index 1.
        int index = (int)_room - 1;
        labelRoomNames[index].text = "[c7e8ef]巅峰擂台[-]";
    }

    public void CountDownStartFight()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        CountDownFightStart();
    }

    private void CountDownFightStart()
    {
        // Messages go out at 0.5, 1.5 and 2.5 seconds counting 3, 2, 1. At 3.5 seconds the start
        // message is sent and the fight button and joystick windows reopen.
        vp_Timer.In(0.5f, () => HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒", 3),false));
        vp_Timer.In(1.5f, () => HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒", 2),false));
        vp_Timer.In(2.5f, () => HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒", 1),false));
        vp_Timer.In(3.5f, () =>
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("开战", false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        });
    }

    public void SetKillTips(string _killName, string _deadName,string _killNumTip,string _killNumAudio)
    {
        huntKillTips.SetData(_killName, _deadName,_killNumTip,_killNumAudio);
    }

    /// <summary>
    /// Shows as many kill messages as both the manager's list and the items array allow. The
    /// background is hidden when there are none.
    /// </summary>
    public void SetKillMsgItem()
    {
        int num = 0;
        List<HuntKillMsgItemModel> _list = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().killMsgList;
        for (int i = 0; i < items.Length; i++)
        {
            HKHuntKillMsgItem item = items[i];
            if (_list.Count > i)
            {
                item.SetData(_list[i]);
                item.gameObject.SetActive(true);
                num++;
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }

        spriteKillMsgBG.gameObject.SetActive(num > 0);

        if (num == 0)
            return;

        //bg高度 = Item高度*Item个数 + 间隔距离*(个数-1) + 上下偏移
       
        spriteKillMsgBG.height = items[0].labelKillName.height * num + (num - 1) * 12 + 45;
    }

    public void SetHuntKillAimTips()
    {
        huntkillAimTips.SetData();
    }
}

/// <summary>
/// One kill message entry, holding the killer's name and the victim's name.
/// </summary>
public class HuntKillMsgItemModel
{
    public string killName;
    public string deadName;
}
