/// <summary>
/// 场景里点击的消息号(HKEventSystem.broadcastEvent)
/// </summary>
public enum HKMessageIndex
{
    GAME_HUD_CLICK = 1280,  //点击了其他玩家(参数 被点击的 HKSpriteL), 由 HKEventSystem.OnOtherPlayerClick 处理
}
