/*
 * Reads a player id, a move type byte, a target point and a speed, and passes them to
 * HKPlayerMoveCmdHandler.execForSkill unless that player is missing or dead.
 */
using UnityEngine;
using HKNetCore;

public class C100205_RoleMoveForSkillBack
{
    public static void parseData()
    {
    	//1.readInt -> string  
    	string id = HKNetWorkMessageBack.ReadInt() + string.Empty;
    	// Fields are read one after another, so this order must match the message layout.
    	byte type = HKNetWorkMessageBack.ReadByte();
    	float toPointX = HKNetWorkMessageBack.ReadFloat();
		float toPointY = HKNetWorkMessageBack.ReadFloat();
		float toPointZ = HKNetWorkMessageBack.ReadFloat();
 		float speed = HKNetWorkMessageBack.ReadFloat();
        
		HKPlayerL player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindPlayrById(id) as HKPlayerL;
        if (player == null || player.IsDead())
            return;

        HKPlayerMoveCmdHandler.execForSkill(player, new Vector3(toPointX, toPointY, toPointZ), speed,type);

        HKDebug.Log("message test = 100205  type = " + type);
    }
}
