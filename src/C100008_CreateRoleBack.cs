/*
 * Handles the create-role reply. Status 1 is followed by the new role's id, icon, name, level,
 * occupation, avatar and combat stats. These are read in wire order into a fresh HKHeroData,
 * broadcast as CreatRoleSucess and reported to the SDK. Any other status is followed by an error
 * code, which is shown as a tip when the tip table knows it and logged either way.
 */
using HKNetCore;

public class C100008_CreateRoleBack
{
    public static void parseData()
    {
        // The waiting window is closed before the status byte is read, so it goes away on success
        // and failure alike.
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        byte isError = HKNetWorkMessageBack.ReadByte();
        if (isError == 1)
        {
            HKHeroData heroData = new HKHeroData();
            heroData.id = HKNetWorkMessageBack.ReadInt();
            heroData.iconId = HKNetWorkMessageBack.ReadByte();
            heroData.m_name_i18n = HKNetWorkMessageBack.ReadString();
            // The level arrives as a short and the two multipliers as ints; each is widened and
            // converted to the hero data's field types.
            heroData.level = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)HKNetWorkMessageBack.ReadShort();
            heroData.occupation = HKNetWorkMessageBack.ReadByte();
            heroData.avatarid = HKNetWorkMessageBack.ReadString();
            heroData.hp_max = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)HKNetWorkMessageBack.ReadInt();
            heroData.attack = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)HKNetWorkMessageBack.ReadInt();
            heroData.defence = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)HKNetWorkMessageBack.ReadInt();
            heroData.critical = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)HKNetWorkMessageBack.ReadInt();
            heroData.critical_break = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)HKNetWorkMessageBack.ReadInt();
            heroData.critical_multiple = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)(float)HKNetWorkMessageBack.ReadInt();
            heroData.critical_break_multiple = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)(float)HKNetWorkMessageBack.ReadInt();
            heroData.createTime = HKNetWorkMessageBack.ReadLong();
            HKEventSystem.getInstance().broadcastEvent((int)HkEvents.CreatRoleSucess, heroData);
            HKDebug.Log("创建成功");
            HKDebug.Log("send sdk 角色创建时间 = " + heroData.createTime);
            HKToolsUtil.GaeaStageEvent("Create-Role-End");
            // createTime is passed in both time slots, where the enter-main-city handler passes
            // nextDayTime for the second.
            HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().SubmitExtendData(heroData.id.ToString(), heroData.m_name_i18n, heroData.level.ToString(), HKSingletonMonoBehaviour<HKServerInfoManager>.GetInstance().currServerInfo.id.ToString(), HKSingletonMonoBehaviour<HKServerInfoManager>.GetInstance().currServerInfo.name, heroData.createTime, heroData.createTime, "create role");
        }
        else
        {
            int errorCode = HKNetWorkMessageBack.ReadInt();
            HKTipsMsg errorMsg = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(errorCode);
            if (errorMsg != null)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(errorMsg.value, false);
            }

            HKDebug.Log("msg errorcode is" + errorCode);
        }
    }
}
