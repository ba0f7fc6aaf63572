/*
 * Reads a mover id, a target id, a move type and a target position, then calls
 * HKPlayerMoveCmdHandler.execForRobot for the mover with the resolved target player. The mover
 * must exist and be alive, but the target may be null; in that case the log shows its raw id
 * instead of a name.
 */
using UnityEngine;
using HKNetCore;

public class C100206_RobotMoveBack
{
    public static void parseData()
    {
        string id = HKNetWorkMessageBack.ReadInt() + string.Empty;
        string target = HKNetWorkMessageBack.ReadInt() + string.Empty;
        byte type = HKNetWorkMessageBack.ReadByte();
        float targetx = HKNetWorkMessageBack.ReadFloat();
        float targety = HKNetWorkMessageBack.ReadFloat();
        float targetz = HKNetWorkMessageBack.ReadFloat();


        HKPlayerL player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindPlayrById(id) as HKPlayerL;
        if (player == null || player.IsDead()) 
            return;
        HKPlayerL targetPlayer = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindPlayrById(target) as HKPlayerL;

        HKDebug.Log(
                string.Format("100206角色：{0}，目标：{1}，位置：{2}-{3}-{4}", player.Data.m_name_i18n, targetPlayer != null ? targetPlayer.Data.m_name_i18n : target,
                targetx, targety, targetz));

        HKPlayerMoveCmdHandler.execForRobot(player, new Vector3( targetx, targety, targetz), type, targetPlayer);
    }
}
