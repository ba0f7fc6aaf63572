/*
 * Shows a yes/no dialog about joining the arena event; callback sends the join request only when
 * the player confirms.
 */
using UnityEngine;

public class C_101321_LeiTaiSai_Open
{
	public static void parseData()
	{
		HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(callback, "尊敬的勇士您得到战神的邀请，请问您是否消耗20点精力参加擂台赛活动？"
			, null, "取   消", "确   认");
	}

	public static void callback(bool isYes, object param)
	{
		if (isYes)
		{
			HKRequestManager.getInstance().joinLeiTaiSai();
		}
	}
}
