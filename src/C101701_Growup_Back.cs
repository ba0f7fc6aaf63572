//强化返回.

using UnityEngine;
using HKNetCore;

/// <summary>
/// Reads nothing from the message. It shows a success tip, then closes the waiting window.
/// </summary>
public class C101701_Growup_Back
{

    public static void parseData() { 
		 HKDebug.Log("强化返回","g");

		HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("强化成功",false);
		
		//关闭.
		HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance ().closeWaittingWindow ();
    }
}
