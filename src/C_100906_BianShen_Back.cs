/*
 * Applies a transformation state to the player sprite with the given id, unless no such player
 * exists or it is dead. Human, Assassin and MoWu states restore the human form. Other states go
 * through the control window for the local hero when isMe is set, and through TurnPlayerState
 * otherwise.
 */
using UnityEngine;
using HKNetCore;

public class C_100906_BianShen_Back
{
    public static void parseData()
    {
        bool isMe = HKNetWorkMessageBack.ReadBool();
        int spriteId = HKNetWorkMessageBack.ReadInt();
        int state = HKNetWorkMessageBack.ReadInt();
        byte startType = HKNetWorkMessageBack.ReadByte();

        // All four fields are read before this check, so an early return still leaves the buffer
        // at the next message.
        HKPlayerL player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(spriteId + string.Empty) as HKPlayerL;
        if (player == null || player.IsDead())
        {
            return;
        }
        if (state == (int)HKSpriteDefine.HKPlayerState.Human 
            || state == (int)HKSpriteDefine.HKPlayerState.Assassin
            || state == (int)HKSpriteDefine.HKPlayerState.MoWu)
        {
            player.ResumeHuman();
        }
        else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero == player && isMe)
        {
            HKUIBianShenControlWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIBianShenControlWindow>(HKUIDefine.WindowType.BianShenControlWindow, false);
            window.toStateProc((HKSpriteDefine.HKPlayerState)state);
        }
        else
        {
            player.TurnPlayerState((HKSpriteDefine.HKPlayerState)state, startType);
        }

    }

}
