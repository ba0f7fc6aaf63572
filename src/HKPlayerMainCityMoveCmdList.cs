using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主城移动命令队列: walks a player through the queued points one after another. The player runs
/// toward the first point (its move control carries it forward), turns to the next one on arrival,
/// and idles when the queue is empty.
/// </summary>
public class HKPlayerMainCityMoveCmdList : MonoBehaviour
{
    /// <summary>
    /// A point closer than this counts as reached.
    /// </summary>
    private const float ArriveDistance = 0.5f;

    public HKPlayerL player;
    public CharacterController characterController;
    private readonly Queue<MainCityMoveHandler> cmds = new Queue<MainCityMoveHandler>();

    public void addCmd(MainCityMoveHandler _cmd)
    {
        if (_cmd != null)
        {
            cmds.Enqueue(_cmd);
        }
    }

    public void clearCmd()
    {
        cmds.Clear();
        if (player != null && player.IsRun())
        {
            player.Idle();
        }
    }

    public bool isMoveing()
    {
        return cmds.Count > 0;
    }

    void Update()
    {
        if (player == null || player.HKTransform == null || cmds.Count == 0)
        {
            return;
        }
        MainCityMoveHandler cmd = cmds.Peek();
        Vector3 pos = player.HKTransform.position;
        Vector3 target = cmd.toPotion;
        target.y = pos.y;
        if (Vector3.Distance(pos, target) <= ArriveDistance)
        {
            cmds.Dequeue();
            if (cmds.Count == 0)
            {
                player.Idle();
            }
            return;
        }
        player.HKTransform.LookAt(target);
        if (player.moveControl != null)
        {
            player.moveControl.moveSpeed = cmd.walkSpeed;
        }
        if (!player.IsRun())
        {
            player.Run();
        }
    }
}
