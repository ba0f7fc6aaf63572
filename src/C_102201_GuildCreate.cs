/*
 * Reads the player's own guild record from the reply into locals in wire order, hands them to the
 * guild data in two calls, then closes the create/join window if it is open.
 */
using HKNetCore;

public class C_102201_GuildCreate
{
    /** 接收 创建公会: 自己公会的信息(加入公会后同样推送) */
    public static void parseData()
    {
        // Read in SetDataForCreate's then SetGuildAltarData's parameter order.
        int guildId = HKNetWorkMessageBack.ReadInt();
        // Byte fields such as grade and icon arrive as 0 to 255 and are widened to int.
        int grade = HKNetWorkMessageBack.ReadByte();
        int icon = HKNetWorkMessageBack.ReadByte();
        string guildName = HKNetWorkMessageBack.ReadString();
        int place = HKNetWorkMessageBack.ReadByte();
        int currExp = HKNetWorkMessageBack.ReadInt();
        int guildWelfareGrade = HKNetWorkMessageBack.ReadByte();
        string guildNotice = HKNetWorkMessageBack.ReadString();
        int guildAltarMaxNum = HKNetWorkMessageBack.ReadByte();
        string getGiftStr = HKNetWorkMessageBack.ReadString();
        int altarGiftPorgress = HKNetWorkMessageBack.ReadInt();

        // Both setters run before the window check, so the guild data is filled in even when no
        // window is open.
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().SetDataForCreate(guildId, grade, icon, guildName, place, currExp, guildWelfareGrade, guildNotice);
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().SetGuildAltarData(guildAltarMaxNum, getGiftStr, altarGiftPorgress);

        // The create/join window is for players without a guild; it goes back as its back button does.
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.GuildGetWindow))
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseFirstLevelWin(HKUIDefine.WindowType.GuildGetWindow);
        }
    }
}
