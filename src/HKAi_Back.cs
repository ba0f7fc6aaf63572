/*
 * Backs the sprite away once, then marks itself complete after a delay, turning toward the target
 * at most every 0.3 seconds meanwhile.
 */
using UnityEngine;




/// <summary>
/// 精灵后退
/// </summary>
public class HKAi_Back : HKAiNode
	{

		private float LastTime;

		public HKAi_Back (HKSpriteL _spriteMonsterL) : base (_spriteMonsterL)
		{
		}

	

		public override string GetName()
		{
			return HKAINODENAMES.Back;
		}

	public override HKAiNode.NodeState Process()
	{
		if (currentNodeState == HKAiNode.NodeState.Idle) {

			// Distance over half move speed: minAttackDistance 2 and move_speed 4 give 1 second;
			// move_speed 8 gives 0.5, raised to 1 below.
			float _time = ownerL.Behavior.minAttackDistance / (ownerL.Data.move_speed * 0.5f);	

			ownerL.RunBack(0.5f, false);

			if (_time < 1) {
				_time = 1;
			}


			currentNodeState = HKAiNode.NodeState.Active;


			// 启动后退动作
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(_time, delegate () {
				Log("倒退执行完毕");

				// 退完，标记该节点已完成
				ownerL.Idle();
				currentNodeState = HKAiNode.NodeState.Completion;
			});
		}

		if (Time.time - LastTime > 0.3f) {
			ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.5f);
			LastTime = Time.time;
		}



		return base.Process();
	}
}
