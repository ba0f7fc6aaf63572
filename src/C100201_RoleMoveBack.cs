/*
 * Handles a role-move broadcast. It reads the mover's id, a trigger byte, a destination and a
 * speed, then hands them to HKPlayerMoveCmdHandler for a living player found by id.
 */
using HKNetCore;
using UnityEngine;

/// <summary>
/// 角色移动返回
/// </summary>
public class C100201_RoleMoveBack
{
    /// <summary>
    /// 角色移动返回
    /// </summary>
    public static void parseData()
    {
        // The int id is turned into a string because the sprite lookup below takes string ids.
        string playerId = HKNetWorkMessageBack.ReadInt() + string.Format("");
        byte trigger = HKNetWorkMessageBack.ReadByte();

        float destinationpointX = HKNetWorkMessageBack.ReadFloat();
        float destinationpointY = HKNetWorkMessageBack.ReadFloat();

        float destinationpointZ = HKNetWorkMessageBack.ReadFloat();
        float moveSpeed = HKNetWorkMessageBack.ReadFloat();

        HKPlayerL player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindPlayrById(playerId) as HKPlayerL;

        // Moves for unknown or dead players are dropped only after the payload has been fully
        // read.
        if (player == null || player.IsDead())
        {
            return;
        }

        HKPlayerMoveCmdHandler.exec(player, new Vector3(destinationpointX, destinationpointY, destinationpointZ),  moveSpeed,trigger);
        HKDebug.Log("message test = 100201  type = " + trigger);
    }

}
