/// <summary>
/// Handles a message saying a sprite has left view: it reads a type byte and an id and looks the
/// sprite up by the id as a string. A role sprite is recovered through RecoverOtherPlayer and
/// dropped from the hero's lists, while other types go to RemoveSpriteL. The shared
/// currentPlayerCount is lowered for every type.
/// </summary>
public class C100102_LeaveEyeShot
{
    public C100102_LeaveEyeShot() { }

    //100102
    public static void parseData()
    {
        int type = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKDebug.Log(string.Format("精灵类型：{0}，精灵id:{1}", type == 1 ? "角色" : type == 2 ? "怪物" : "佣兵", id), "g", "HKDEBUG");
        HKSpriteL sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(id+string.Empty);
        if (type == (int)HKSpriteDefine.ServerSpriteType.role)
        {
            if (null !=sprite && (!sprite.IsDead()))
            {
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RecoverOtherPlayer(sprite);
            }
            else 
            {
                // A dead or missing sprite is recovered after a 2-second delay. The lambda uses
                // the sprite found above, not a fresh lookup.
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, () => 
                {
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RecoverOtherPlayer(sprite);
                });
            }
            if (sprite is HKPlayerL)
            {
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveShowInMainCityPlayer((HKPlayerL)sprite);
            }

            // A record held by the hero for this id is also removed from the hero through
            // RemoveWillShowPlayer.
            ProtocolDefine_100101 p = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetPlayerInEyes(id);
            if (p != null)
            {
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveWillShowPlayer(p);
            }
        }
        else
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteL(sprite, true);
        }

        HKApplicationEvent.currentPlayerCount--;
        HKDebug.Log("===============玩家离开视野测试 - TEST" + HKApplicationEvent.currentPlayerCount, "g", "HKDEBUG");
    }
}
