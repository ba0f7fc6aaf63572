/*
 * Moves the hero to a corrected position read from the message. A running animation is first
 * switched to stand and IsRun cleared, and isMoveUpdate is then set on the move control.
 */
using UnityEngine;
using HKNetCore;


public class C100203_PostionCorrectBack  {

	public static void parseData()
	{
		Vector3 newPosition = Vector3.zero;
        newPosition.x = HKNetWorkMessageBack.ReadFloat();
        // The y read from the message is raised by one unit before use.
        newPosition.y = HKNetWorkMessageBack.ReadFloat() +1;
        newPosition.z = HKNetWorkMessageBack.ReadFloat();
        
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
		AnimatorStateInfo info  = hero.HKAnimator.GetCurrentAnimatorStateInfo(0);
		if(info.IsName("STATE_RUN.run"))
		{
			hero.ActionPlayAction.PlayActionByName("STATE_IDLE.stand", 0f);
		
			hero.SpritAR.IsRun = false;
		}
		hero.HKTransform.position = newPosition;
		hero.moveControl.isMoveUpdate = true;
	}
}
