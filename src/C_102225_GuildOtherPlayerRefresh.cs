/*
 * Updates the guild name shown for another visible player. The player is looked up in otherPlayers
 * by the id's string form; if found and not null, the guild name is set and the title is redrawn.
 * An id that is not found only logs an error.
 */
using UnityEngine;

public class C_102225_GuildOtherPlayerRefresh
{

    /** 接收13093刷新其他玩家视野内玩家的公会信息 */
    public static void parseData()
    {
        int roleId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        string guildName = HKNetCore.HKNetWorkMessageBack.ReadString();

        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers.ContainsKey(roleId.ToString()))
        {
            var otherPlayer = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers[roleId.ToString()];
            if(null != otherPlayer)
            {
                otherPlayer.GuildName = guildName;
                otherPlayer.ui.InitGuildTitle();

                HKDebug.Log("刷新了玩家:"+otherPlayer.name+"的公会","g", "HKDEBUG");

            }
            
        }
        else
        {
            HKDebug.Error("视野内没有找到玩家：" + roleId, "HKDEBUG");
        }
    }
}
