/*
 * Moves the character through its CharacterController according to the Animator's current run
 * state, and in multi-player PVP reports movement points to the server. MoveControllerUpdate reads
 * animator layer 0 and, for settled run states, calls MoveUpdate, which moves the controller and
 * may call checkMove. checkMove sends a start point the first time, then resends on a turn, a
 * distance or a timeout. stopMove and stopMoveForSkill send a stop point and clear isMoveing, so
 * the next movement sends a start point again. lastMovePostion and angle_y are the shared
 * baselines these checks compare against.
 */
using UnityEngine;

public class HKMoveControl
{
   	private HKSpriteL spriteL; 				//Sprite类

    public float moveSpeed;

    public float gravity = 9.8f;

	public const float distanceInterval = 5f;

	public const float angleInterval = 30f;
	
	public const float timeInterval = 1f;

    private CharacterController characterController;

    private Animator animator;

    /// <summary>
    /// 疾跑方向
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;

    /// <summary>
    /// 动态重力
    /// </summary>
    private Vector3 gravityDirection = Vector3.zero;

	/// <summary>
    /// 是否正在移动
    /// </summary>
	private bool isMoveing = false;

	/// <summary>
	/// Position of the last point sent; checkMove measures distance from here, not from the
	/// projected point that was sent.
	/// </summary>
	public Vector3 lastMovePostion;
	
	/// <summary>
	/// Y rotation recorded at the last send; turn checks compare against it.
	/// </summary>
	public float angle_y;
	
	private float lastTime = 0;

    public HKMoveControl(  HKSpriteL _spriteL, Animator _animator )
	{
		spriteL = _spriteL;

        animator = _animator;

		// The field is always null here, so the controller comes from the sprite's GameObject; if
		// none is found, MoveControllerUpdate logs and returns every frame.
		if (null == characterController)
		{
            characterController = spriteL.gameObject.GetComponent<CharacterController>();
		}
	}

    /// <summary>
    /// 按键移动Update
    /// </summary>
    public void MoveControllerUpdate()
    {
        if (null == characterController)
        {
            HKDebug.Log("角色控制器为空!!!");
            return;
        }

        if (null == animator)
        {
            return;
        }

        if (spriteL.IsDisableAction(HKSpriteDefine.HKDisableAction.Run))
        {
            return;
        }

        AnimatorStateInfo animatorInfo = animator.GetCurrentAnimatorStateInfo(0);

        // During a blend the state info still reports the outgoing state, so no movement happens
        // until the transition ends.
        if (animator.IsInTransition(0))
        {
            return;
        }

        // A zero direction makes MoveUpdate fall back to the transform's forward, so run,
        // run_back, run_faster and walk all move along the facing.
        Vector3 runDirection = Vector3.zero;

        if (animatorInfo.IsName("STATE_RUN.run")
            || animatorInfo.IsName("STATE_RUN.run_back")
            || animatorInfo.IsName("STATE_RUN.run_faster")
            || animatorInfo.IsName("STATE_RUN.walk"))
        {
            MoveUpdate(moveSpeed, runDirection);
        }
        else if (animatorInfo.IsName("STATE_RUN.run_left"))
        {
            runDirection = -spriteL.HKTransform.right;
            MoveUpdate(moveSpeed, runDirection);
        }
        else if (animatorInfo.IsName("STATE_RUN.run_right"))
        {
            runDirection = spriteL.HKTransform.right;
            MoveUpdate(moveSpeed, runDirection);
        }
    }

    /// <summary>
    /// Setting this false turns MoveUpdate into a no-op without touching the animator checks.
    /// </summary>
    public bool isMoveUpdate = true;
    
    /// <summary>
	/// 移动
	/// </summary>
    void MoveUpdate( float _speed, Vector3 _direction, bool _gravity = true )
	{
        if (!isMoveUpdate)
        {
            return;
        }

        // While airborne the previous moveDirection is kept, so the character carries its last
        // velocity; falling is handled separately by UpdateGravity.
        if (characterController.isGrounded || !_gravity)
        {
            // We are grounded, so recalculate
            // move direction directly from axes

            moveDirection = spriteL.HKTransform.TransformDirection(Vector3.forward);

            if ( Vector3.zero != _direction )
            {
                moveDirection = _direction;
            }

            // For example, speed 4 and a unit forward give 4 units per second, scaled by
            // Time.deltaTime in the Move call.
            moveDirection *= _speed;
        }

        if ( null != characterController &&
            characterController.enabled )
        {
            if (CommonTools.IsInMorePVP(spriteL))
            {            
                checkMove();
            }
            characterController.Move(moveDirection * Time.deltaTime);
        }
        
    }

	public void checkMove()
	{
		if (!isMoveing)
		{
			isMoveing = true;
            SendHerMovePoint(1);
            HKDebug.Log("发送我要开始移动了");
		}
		else
		{
			float distance = Vector3.Distance(lastMovePostion, spriteL.HKTransform.position);
            // This is the raw difference of euler angles without wrapping, so 350 against 10 gives
            // 340 and counts as a turn.
            float angle = Mathf.Abs(spriteL.HKTransform.eulerAngles.y - angle_y);
			// Checks are ordered so a turn sends flag 2 ahead of any distance or time resend.
			if (angle > angleInterval)
			{
                SendHerMovePoint(2);
			}
			else if (distance > distanceInterval)
			{
                SendHerMovePoint(1);
			}
			else if (Time.time - lastTime > timeInterval)
			{
                SendHerMovePoint(1);
				// Only this branch resets the timer, so sends for a turn or for distance do not
				// delay the next timed send.
				lastTime = Time.time;
			}
		}

	}

    /// <summary>
    /// for skill4504, send point to server
    /// </summary>
    public void CheckMoveForSkill4504(float _speed)
    {
        if (!CommonTools.IsInMorePVP(spriteL))
        {
            return;
        }

        // Flag 1 is sent with the current position and the last stored heading.
        // _speed is not used.
        HKRequestManager.getInstance().reqPointInfoForSkill(
            1,
            spriteL.HKTransform.position,
            angle_y,
            false,
            Vector3.zero);
    }
    
    public void CheckAngleForSkill()
    {
        if (!CommonTools.IsInMorePVP(spriteL))
        {
            return;
        }

        // Same turn test as checkMove, but it sends only on a turn and through the skill request.
        float angle = Mathf.Abs(spriteL.HKTransform.eulerAngles.y - angle_y);
        if (angle > angleInterval)
        {
            SendHerMovePoint(2, true);
        }
    }

    public void stopMoveForSkill()
    {
        if (!CommonTools.IsInMorePVP())
        {
            return;
        }

        // Clearing the flag makes the next checkMove send a fresh start point.
        isMoveing = false;

        lastMovePostion = spriteL.HKTransform.position;
        angle_y = spriteL.HKTransform.eulerAngles.y;

        Vector3 runDirection = spriteL.HKTransform.TransformDirection(Vector3.forward);

        HKRequestManager.getInstance().reqPointInfoForSkill(
            3,
            lastMovePostion,
            angle_y,
            true,
            runDirection);
    }
    
    /// <summary>
    /// idle时自动同步点
    /// </summary>
    public void idleSendPointForSkill()
    {
        if (null != spriteL &&
            spriteL.IsDead())
        {
            return;
        }

        stopMoveForSkill();
    }

    public void SendHerMovePoint(int flag, bool isForSkill = false)
    {
        lastMovePostion = spriteL.HKTransform.position;

        //skill4504 is dash, server is show dash and then idle on the server,and then moving ...  so need more move to 5
        Vector3 sendPostion = spriteL.HKTransform.forward * distanceInterval + lastMovePostion;

        angle_y = spriteL.HKTransform.eulerAngles.y;

        if (!isForSkill)
        {
            HKRequestManager.getInstance().reqPointInfo(
            (byte)flag,
            sendPostion,
            angle_y,
            false,
            Vector3.zero);
        }
        else
        {
            HKRequestManager.getInstance().reqPointInfoForSkill(
                (byte)flag,
                sendPostion,
                angle_y,
                false,
                Vector3.zero);
        }
    }

    public void stopMove( )
	{
        if (!CommonTools.IsInMorePVP())
        {
            return;
        }

        // Only a move that sent a start point gets a stop point, so repeated idle calls send flag
        // 3 once.
        if (!isMoveing)
		{
			return;
		}
		
		isMoveing = false;

        lastMovePostion = spriteL.HKTransform.position;
        angle_y = spriteL.HKTransform.eulerAngles.y;

        Vector3 runDirection = spriteL.HKTransform.TransformDirection(Vector3.forward);

        HKRequestManager.getInstance().reqPointInfo(
            3,
            lastMovePostion,
            angle_y,
            true,
            runDirection);

    }
    
    /// <summary>
    /// idle时自动同步点
    /// </summary>
    public void idleSendPoint()
    {
        //当玩家死亡站立时，不发位置信息，否则会形成处于活体的假象
        //目前还只是在别人的客户端看不到玩家的这种情况，玩家自己本机还是可以看到，估计点
        //击时一样会受到攻击效果的影响
        if (null != spriteL
            && spriteL.IsDead()
            && spriteL.Data.id == HKSpriteManager.GetInstance().Hero.Data.id )
        {
            return;
        }

        stopMove();
    }

    /// <summary>
	/// Updates the gravity.
	/// 重力
    /// </summary>
    public void UpdateGravity()
    {
        if (null != characterController
            && !characterController.isGrounded
            && characterController.enabled )
        {
            // The downward value keeps accumulating and is passed to Move as a per-frame
            // displacement without deltaTime: with gravity 9.8 and 0.02 s frames it is -0.196,
            // then -0.392.
            gravityDirection.y -= gravity * Time.deltaTime;

            characterController.Move(gravityDirection);
        }
    }
}
