/// <summary>
/// Stores the guild's current exp from the message and notifies guild exp listeners.
/// </summary>
public class C_102227_GuildExpChangeBack
{
    public static void parseData()
    {
        int guildCurrExp = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().ChangeGuildCurrExp(guildCurrExp);
        HKGuildManage.OnChangeGuildExp();
    }
}
