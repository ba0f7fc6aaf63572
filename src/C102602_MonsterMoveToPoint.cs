/*
 * Moves a monster toward an x/z point over a duration sent by the server. parseData builds a
 * MonsterMoveCommond and passes it to the monster's MonsterMoveToPointEvent. The static
 * MonsterMoveToPointEvent here turns the monster, derives a run speed from distance over duration,
 * and schedules Idle for when the duration ends. lastTime and sendIndex are shared across calls.
 */
using UnityEngine;
using HKNetCore;

public class C102602_MonsterMoveToPoint
{
    /// <summary>
    /// Time.time of the previous message, used only to log the interval between messages.
    /// </summary>
    public static float lastTime;
    /// <summary>
    /// Counts handled messages; it is copied into each command's flagIndex before being
    /// incremented.
    /// </summary>
    public static int sendIndex = 0;
    public static void parseData()
    {
        int id = HKNetWorkMessageBack.ReadInt();
        float moveDuration = HKNetWorkMessageBack.ReadFloat();
        float x = HKNetWorkMessageBack.ReadFloat();
        float z = HKNetWorkMessageBack.ReadFloat();

		HKDebug.Log("!!!接收到怪物目标移动的接口"+sendIndex+"    "+(Time.time - lastTime) +"targetx = " + x + "  targetZ = " + z);
        MonsterMoveCommond monsterMoveCommond = new MonsterMoveCommond()
            {
                targetX = x,
                targetZ = z,
                monsterId = id,
                moveDuration = moveDuration,
				flagIndex = sendIndex
            };

		HKDebug.Log(sendIndex+"    "+(Time.time - lastTime).ToString("F2")+"     moveduration = "+moveDuration.ToString("F2")+"   Hero Pos = "+HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position);
		HKSpriteL sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(id + string.Empty);
        if (null != sprite)
        {
            HKSpriteMonsterL monsterL = sprite as HKSpriteMonsterL;
            monsterL.MonsterMoveToPointEvent(monsterMoveCommond);
        }
		lastTime = Time.time;
		sendIndex++;
		HKDebug.Log("通知怪物移动 ....");
    }

    public static void MonsterMoveToPointEvent(HKSpriteMonsterL _monster, MonsterMoveCommond _monsterMoveCommond)
    {
        //1. turn to direction
        Vector3 targetPoint = new Vector3(_monsterMoveCommond.targetX, 0, _monsterMoveCommond.targetZ);
        float turnAngle = Vector3.Angle(_monster.HKTransform.forward, targetPoint - _monster.HKTransform.position);
        // Turn time scales with the angle: rotationSpeed 2000 and a 90 degree turn give 2000 /
        // 1000 * 90 = 180.
        float turnTime = _monster.rotationSpeed / 1000 * turnAngle;
        _monster.RotateToTargetByPoint(targetPoint, turnTime);
        HKDebug.Log("转身速度= " + _monster.rotationSpeed + "   转身角度 = " + turnAngle + "   转身时间=" + turnTime);

        //2.run
        float distance = Vector3.Distance(_monster.HKTransform.position,new Vector3(_monsterMoveCommond.targetX,_monster.HKTransform.position.y, _monsterMoveCommond.targetZ));
        // Distance is measured at the monster's own height, and dividing it by the duration makes
        // the run cover it in moveDuration: 6 units over 2 s gives speed 3.
        float speed = distance/_monsterMoveCommond.moveDuration;
        _monster.moveControl.moveSpeed = speed;
        _monster.Run();
        HKDebug.Log("start pos... = " + _monster.HKTransform.position+ "distance = "+distance+"   moveSpeed = "+speed+"   duration = "+_monsterMoveCommond.moveDuration);

        //3.set timer &  stop animation
        vp_Timer.In(_monsterMoveCommond.moveDuration, delegate()
        {
            HKDebug.Log(" 移动时间到，播放停止动作");
            _monster.Idle();
        });
        
    }
}
