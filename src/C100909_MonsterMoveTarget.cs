/*
 * Retargets a monster. It reads source and target types and ids plus a server x/z position for the
 * source, then finds both sprites. For a monster source, it forces a run toward the target's
 * transform at a computed speed. If either sprite is missing, nothing happens.
 */
using UnityEngine;
using HKNetCore;

public class C100909_MonsterMoveTarget
{
    public static void parseData()
    {
        int sourceType = HKNetWorkMessageBack.ReadByte();
        int sourceId = HKNetWorkMessageBack.ReadInt();
        int targetType = HKNetWorkMessageBack.ReadByte();
        int targetId = HKNetWorkMessageBack.ReadInt();
        float posX = HKNetWorkMessageBack.ReadFloat();
        float posZ = HKNetWorkMessageBack.ReadFloat();
        HKDebug.Log("sourceTyp - " + sourceType + " sourceId = " + sourceId + " TargetType = " + targetType + "  targetId = " + targetId);

        HKSpriteL sourceSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(sourceId + string.Empty);
        HKSpriteL targetSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(targetId + string.Empty);
        if (sourceSprite == null || targetSprite == null)
            return;
        // Speed defaults to the source's move_speed and changes only when the server position is
        // more than one unit from the local one on the x/z plane.
        float speed = sourceSprite.Data.move_speed;

        float MistakeDistance = Vector3.Distance(new Vector3(posX, sourceSprite.HKTransform.position.y, posZ), sourceSprite.HKTransform.position);    //服务器纠错位置和自己的怪的当前位置极限距离多少算异常直接替换
        HKDebug.Log("fault distance = " + MistakeDistance);

        if (MistakeDistance > 1)
        {
            float serverDistance = Vector3.Distance(new Vector3(posX, sourceSprite.HKTransform.position.y, posZ), targetSprite.HKTransform.position);    //服务器纠错位置和目标的极限距离
            // The time the server copy needs to reach the target at move_speed is applied to the
            // local distance, so the local copy arrives at about the same moment. For example, a
            // server distance of 8 at speed 4 takes 2 s, and a local distance of 10 then gives
            // speed 5.
            float time = serverDistance / sourceSprite.Data.move_speed;
            float rDis = Vector3.Distance(sourceSprite.HKTransform.position, targetSprite.HKTransform.position);
            speed = rDis / time;
        }
        HKDebug.Log("fault server speed = " + speed);
        if (null != sourceSprite && null != targetSprite)
        {
            if (sourceType == (int)HKSpriteDefine.ServerSpriteType.role)
            {
                
            }
            else if (sourceType == (int)HKSpriteDefine.ServerSpriteType.monster)
            {
                HKSpriteMonsterL monsterL = (HKSpriteMonsterL)sourceSprite;
                monsterL.RunForce();
                monsterL.ForceUpdateRunSpeed(speed);
                monsterL.moveTargetTransform = targetSprite.transform;
            }
        }
    }
}
