/*
 * Handles the delete-role reply. On status 1 it reads the deleted role's id and a time value, then
 * broadcasts DelRoleSucess with the id wrapped in a one-element int array. On any other status it
 * reads an error code and shows its tip text when one exists.
 */
using HKNetCore;

public class C100009_DeleteRoleBack
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        byte isError = HKNetWorkMessageBack.ReadByte();
        if (isError == 1)
        {
            int playerId = HKNetWorkMessageBack.ReadInt();
            long time = HKNetWorkMessageBack.ReadLong();

            HKEventSystem.getInstance().broadcastEvent((int)HkEvents.DelRoleSucess, new int[] { playerId });
        }
        else
        {
            int ecode = HKNetWorkMessageBack.ReadInt();
            HKTipsMsg tipMsg = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(ecode);

            if (tipMsg != null)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(tipMsg.value, false);
            }
        }
    }
}
