/*
 * Shows a role message about extra dice throws and quits at once as completed, without starting
 * per-frame processing.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class QRTrigger_AddDiceNum : QueRomitTriggerBase
{
    public QRTrigger_AddDiceNum() : base() { }
    public override void Enter()
    {
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("鸿运当头，掷骰子数增加了");
        Quit(true);
    }

    public override void CameroEvent()
    {
    }
}
