using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Board trigger that moves the current piece back to a board index taken from the server
/// parameter, then runs the landing trap's trigger unless it ends on index 0.
/// </summary>
public class QRTrigger_PieceBack : QueRomitTriggerBase
{
    int BackNum;

    public QRTrigger_PieceBack()
    {
    }

    public override void Excuted()
    {
        HKRequestManager.getInstance().reqQRTriggerServerParam(data.id);
    }

    public override void ReceiveServerParam(string _str)
    {
        // On a bad parameter BackNum is set to 0 but Enter is never called, so the piece does not
        // move.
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


            // BackNum is used as the target board index, not a step count; a negative value clamps
            // to the start of the board.
            int index = BackNum;
            if (index < 0)
            {
                index = 0;
            }

            // Collects trap positions from the target index up to the square before the current
            // one; MovePice walks the list from its end, so the piece steps back square by square.
            // If the target is not behind the piece, the list stays empty.
            for (var i = index; i < map.CurrentIndex; i++)
            {
                QueRomitTrap trap = QueRomitManager.GetInstance().GetTrap(i);
                poses.Add(trap.transform.position);
            }

            // The index is updated before the move animation, so the completion callback sees the
            // new index.
            map.CurrentIndex = index;

            QueRomitManager.GetInstance().MovePice(poses, () =>
            {
                HKToolsUtil.GetInstance().DelayExecute(1, () =>
                {
                    // Landing on index 0 ends the event instead of firing the start square's
                    // trigger.
                    if (map.CurrentIndex != 0)
                    {
                        QueRomitManager.GetInstance().EnterTrigger();
                    }
                    else
                    {
                        Quit(true);
                    }

                });
            });
        });
    }
    public override void CameroEvent()
    {
    }
}
