/*
 * Reads a type byte, a sprite id and a second type byte. Only when the second type is 0 does it
 * set the found sprite's hp to zero, call Dead, and ask HKGuildBossManager to open the revive
 * prompt for that id. Other types and unknown ids change nothing.
 */
using HKNetCore;

public class C100403_SpriteDie
{
    public static void parseData()
    {
        HKSpriteDefine.ServerSpriteType spriteType = (HKSpriteDefine.ServerSpriteType)HKNetWorkMessageBack.ReadByte();
        int id = HKNetWorkMessageBack.ReadInt();
        byte type = HKNetWorkMessageBack.ReadByte();
        HKSpriteL sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(id + string.Empty);
        if (sprite == null)
        {
            return;
        }

        if (type == 0)
        {
            sprite.Data.hp = 0;
            sprite.Dead();

            HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().OpenReviveMyLife(id);            
        }
    }
}
