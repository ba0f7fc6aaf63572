/*
 * Reads a skill-cast message into a ProtocolDefine_100902 and broadcasts it as a global event
 * named with the message number as text, so listeners of "100902" receive the filled object.
 */
using UnityEngine;
using HKNetCore;

public class C100902_SpritePlaySkill
{
    public static void parseData()
    {
        ProtocolDefine_100902 protocolData = new ProtocolDefine_100902();
        protocolData.sourceType = HKNetWorkMessageBack.ReadByte();
        protocolData.sourceId = HKNetWorkMessageBack.ReadInt();
        protocolData.skillId = HKNetWorkMessageBack.ReadInt();
        protocolData.targetType = HKNetWorkMessageBack.ReadByte();
        protocolData.targetId = HKNetWorkMessageBack.ReadInt();
        protocolData.yAngle = HKNetWorkMessageBack.ReadFloat();
        protocolData.skillLevel= HKNetWorkMessageBack.ReadInt();

        HKSingletonMonoBehaviour<HKEventController>.GetInstance().SendGlobleEvent(100902.ToString(), protocolData);

        // A sourceType of 1 is logged with one label and any other value with the other.
        HKDebug.Log(string.Format("100902:sourceType;{0}", protocolData.sourceType == 1 ? "精灵" : "怪物"));

    }
}


public class ProtocolDefine_100902
{
    public int sourceType;
    public int sourceId;
    public int skillId;
    public int targetType;
    public int targetId;
    public float yAngle;
    public int skillLevel;
}
