/// <summary>
/// Does nothing: starts processing, then after two seconds shows a message about the white tile and
/// quits as completed.
/// </summary>
public class QRTrigger_Empty : QueRomitTriggerBase
{
    public QRTrigger_Empty() : base()
    {
    }

    public override void Enter()
    {
        base.Enter();
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, () =>
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("踩到白色了，什么都没发生");
            Quit(true);
        });
    }
}
