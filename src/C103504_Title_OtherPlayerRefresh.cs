/// <summary>
/// Updates the title shown for another player in view. It reads a player id and a title id, sets
/// TitleId on that player if the sprite manager tracks them, and rebuilds that player's title UI.
/// </summary>
public class C103504_Title_OtherPlayerRefresh
{
    public static void parseData()
    {
        int player_id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int vipTitleID = HKNetCore.HKNetWorkMessageBack.ReadInt();

        // otherPlayers is keyed by the id as a string, so the int is converted before the lookup.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers.ContainsKey(player_id.ToString()))
        {
            HKPlayerL tempOtherPlayer = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers[player_id.ToString()];
            if (tempOtherPlayer != null)
            {
                //赋值
                tempOtherPlayer.TitleId = vipTitleID;
                tempOtherPlayer.ui.InitVipTitle();
				HKDebug.Log("刷新了玩家:" + tempOtherPlayer.name +"的称号", "g");
            }
        }
        else
        {
			HKDebug.Error("视野内没有找到玩家："+player_id);
        }
        
    }
}
