/*
 * Starts the ready-fight countdown on the hunt-kill manager; the message has no fields to read.
 */
using HKNetCore;

/// <summary>
/// 猎杀准备倒计时开始
/// </summary>
public class C101364_RedyFightCountDownTime
{
	public static void parseData()
	{
		HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().RedyFightCountDownTime();
	}
}
