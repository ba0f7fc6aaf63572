/*
 * Decodes a main-city move for another player. It reads an int id and a target position, finds
 * that player, and queues a MainCityMoveHandler on the player's HKPlayerMainCityMoveCmdList with
 * the target and the player's move_speed. Unknown or dead players are ignored, and a missing
 * command-list component is logged and the message dropped.
 */
using UnityEngine;
using HKNetCore;

public class C100202_MainCityRoleMoveBack
{

	public static void parseData()
	{

        // FindPlayrById takes a string key, so the int id is appended to an empty string.
        string id = HKNetWorkMessageBack.ReadInt() + string.Empty;
        Vector3 toPosition = Vector3.zero;
        toPosition.x = HKNetWorkMessageBack.ReadFloat();
        toPosition.y = HKNetWorkMessageBack.ReadFloat();
        toPosition.z = HKNetWorkMessageBack.ReadFloat();
        
        
        HKPlayerL player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindPlayrById(id) as HKPlayerL;
        if(player == null || player.IsDead())
        {
            return;
        }

        HKPlayerMainCityMoveCmdList mainCityMoveCommandList = player.gameObject.GetComponent<HKPlayerMainCityMoveCmdList>();
        if(mainCityMoveCommandList == null)
        {
            Debug.LogError(player.name + "移动组件为null");
            return;
        }
        // The list's player and characterController are set before the handler is queued; the
        // controller is looked up only while it is still null.
        mainCityMoveCommandList.player = player;
        if (mainCityMoveCommandList.characterController == null)
        {
            mainCityMoveCommandList.characterController = player.gameObject.GetComponent<CharacterController>();
        }
        MainCityMoveHandler handler = new MainCityMoveHandler();
        handler.toPotion = toPosition;
        handler.walkSpeed = player.Data.move_speed;

        mainCityMoveCommandList.addCmd(handler);
    }
}
