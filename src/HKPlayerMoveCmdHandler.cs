/*
 * Turns network move messages for another player or robot into local motion. MOVE and TURN make
 * the player face the target point at its own height and run at the given speed. STOP runs on to
 * the stop point first, then hands StopMoveCmd (or StopMoveCmdForRobot) the run time, the raw
 * point and a final heading. The private helpers share this flattening, run-time and yaw work.
 * Every entry point returns at once when the player has no move control.
 */
using UnityEngine;

/// <summary>
/// 其他玩家（及机器人）的网络移动表现，由 100201、100205、100206 的返回调用。
/// 标志与 HKMoveControl 发送的一致：1 开始/继续移动，2 转向，3 停止。
/// </summary>
public class HKPlayerMoveCmdHandler
{
    public const byte MOVE = 1;
    public const byte TURN = 2;
    public const byte STOP = 3;

    /// <summary>
    /// 角色移动：1、2 朝目标点跑，3 跑到停止点后站定
    /// </summary>
    public static void exec(HKPlayerL _player, Vector3 _point, float _speed, byte _trigger)
    {
        // Without a move control there is nothing to drive, and RunTo and the skill branch write
        // to moveControl directly.
        if (_player.moveControl == null)
        {
            return;
        }
        Vector3 point = FlatPoint(_player, _point);
        // Example: player at (0,0,0), point (6,0,8), speed 5. The distance is 10, so time is 2:
        // the player runs for 2 seconds and is then stopped facing yaw atan2(6,8), about 36.87
        // degrees.
        if (_trigger == STOP)
        {
            float time = RunTime(_player, point, _speed);
            // RunTime returns 0 when speed is not positive or the player is already on the point,
            // so the player is not started running and StopMoveCmd gets a time of 0.
            if (time > 0f)
            {
                RunTo(_player, point, _speed);
            }
            // The raw point keeps the server's height for the stop position; only the heading is
            // taken from the flattened point.
            _player.StopMoveCmd(time, _point, YawTo(_player, point));
            return;
        }
        RunTo(_player, point, _speed);
    }

    /// <summary>
    /// 技能触发的移动：1 时位置栏里是朝向（见 HKMoveControl.CheckMoveForSkill4504），2 转向目标点，3 停在目标点
    /// </summary>
    public static void execForSkill(HKPlayerL _player, Vector3 _point, float _speed, byte _type)
    {
        if (_player.moveControl == null)
        {
            return;
        }
        // For MOVE the vector is a direction offset, not a position: it is added to the current
        // position to build a look-at point one step ahead.
        if (_type == MOVE)
        {
            Vector3 position = _player.HKTransform.position;
            _player.RotateToTargetByPoint(new Vector3(position.x + _point.x, position.y, position.z + _point.z));
            _player.moveControl.isMoveUpdate = true;
            _player.ForceUpdateRunSpeed(_speed);
        }
        else if (_type == TURN)
        {
            _player.RotateToTargetByPoint(FlatPoint(_player, _point));
        }
        else if (_type == STOP)
        {
            Vector3 point = FlatPoint(_player, _point);
            _player.StopMoveCmd(RunTime(_player, point, _speed), _point, YawTo(_player, point));
        }
    }

    /// <summary>
    /// 机器人移动：按自身移动速度跑向目标点，停止时面朝攻击目标
    /// </summary>
    public static void execForRobot(HKPlayerL _player, Vector3 _point, byte _type, HKPlayerL _targetPlayer)
    {
        if (_player.moveControl == null)
        {
            return;
        }
        // Robots ignore any server speed and run at their own data's move_speed.
        float speed = _player.Data.move_speed;
        Vector3 point = FlatPoint(_player, _point);
        if (_type == STOP)
        {
            // The target's position is sent only when it still has a transform; otherwise the flag
            // is false and a zero vector fills the slot.
            bool isHaveTarget = _targetPlayer != null && _targetPlayer.HKTransform != null;
            float time = RunTime(_player, point, speed);
            if (time > 0f)
            {
                RunTo(_player, point, speed);
            }
            _player.StopMoveCmdForRobot(time, _point, isHaveTarget, isHaveTarget ? _targetPlayer.HKTransform.position : Vector3.zero);
            return;
        }
        RunTo(_player, point, speed);
    }

    private static void RunTo(HKPlayerL _player, Vector3 _point, float _speed)
    {
        _player.RotateToTargetByPoint(_point);
        _player.moveControl.isMoveUpdate = true;
        _player.Run();
        // Run 按配置速度设置了移动速度，这里改为服务器给的速度
        _player.ForceUpdateRunSpeed(_speed);
    }

    /// <summary>
    /// 跑到停止点所需时间，速度为 0 时立即停止
    /// </summary>
    private static float RunTime(HKPlayerL _player, Vector3 _point, float _speed)
    {
        if (_speed <= 0f)
        {
            return 0f;
        }
        // Seconds to arrive are distance over speed, e.g. 12 units at 4 units per second gives 3.
        return Vector3.Distance(_player.HKTransform.position, _point) / _speed;
    }

    /// <summary>
    /// 目标点取角色自身高度，转向时不会俯仰
    /// </summary>
    private static Vector3 FlatPoint(HKPlayerL _player, Vector3 _point)
    {
        return new Vector3(_point.x, _player.HKTransform.position.y, _point.z);
    }

    private static float YawTo(HKPlayerL _player, Vector3 _point)
    {
        Vector3 direction = _point - _player.HKTransform.position;
        // When the point is straight above or on the player, the direction has no horizontal part;
        // the current yaw is kept so the player does not snap to yaw 0.
        if (direction.x == 0f && direction.z == 0f)
        {
            return _player.HKTransform.eulerAngles.y;
        }
        // Atan2(x, z) measures from world +Z toward +X, which matches a Y euler angle: direction
        // (1,0,0) gives 90 and (0,0,-1) gives 180.
        return Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
    }
}
