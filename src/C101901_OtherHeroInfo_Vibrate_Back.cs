/*
 * Logs the receipt of a shake message and calls HKToolsUtil.Vibrate; the message has no payload to
 * read.
 */
using UnityEngine;
public class C101901_OtherHeroInfo_Vibrate_Back
{
    public static void parseData()
    {
		HKDebug.Log("接受抖一抖消息.", "g");
		HKToolsUtil.Vibrate();
    }
}
