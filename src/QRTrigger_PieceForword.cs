/*
 * Moves the board piece forward to a target square sent by the server. Excuted asks for the
 * parameter, ReceiveServerParam parses it and starts Enter, and Enter animates the piece and then
 * runs the trigger of the square it lands on.
 */
using System.Collections.Generic;
using UnityEngine;

public class QRTrigger_PieceForword : QueRomitTriggerBase
{
    int BackNum;

    public override void Excuted()
    {
        HKRequestManager.getInstance().reqQRTriggerServerParam(data.id);
    }

    public override void ReceiveServerParam(string _str)
    {
        // A value that is not an integer is logged, and Enter never runs.
        if (!int.TryParse(_str, out BackNum))
        {
            HKDebug.Error("事件:" + data.id + "服务器下发的参数错误:" + _str);
            BackNum = 0;
        }
        else
        {
            Enter();
        }
    }

    public override void Enter()
    {
        HKToolsUtil.GetInstance().DelayExecute(1, () =>
        {
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow);
            HKToolsUtil.CameraFllowToTarget(QueRomitManager.GetInstance().CurrentPiece.transform, 0.5f);
            List<Vector3> poses = new List<Vector3>();
            QueRomitMapInfo map = QueRomitManager.GetInstance().Map;

            int index = BackNum;
            if (index > 20)
            {
                index = 20;
            }

            // Positions run from the target down to the square after the current one and are
            // walked from the list's end. From square 3 with target 6 the list is 6,5,4 and the
            // piece steps 4, 5, 6. A target at or behind the current square adds nothing.
            for (var i = index; i > map.CurrentIndex; i--)
            {
                QueRomitTrap trap = QueRomitManager.GetInstance().GetTrap(i);
                poses.Add(trap.transform.position);
            }

            map.CurrentIndex = index;

            QueRomitManager.GetInstance().MovePice(poses, () =>
            {
                HKToolsUtil.GetInstance().DelayExecute(1, () =>
                {
                    QueRomitManager.GetInstance().EnterTrigger();
                });
            });
        });
    }
    public override void CameroEvent()
    {
    }

}
