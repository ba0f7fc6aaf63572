/*
 * Handles the join result: a byte of 1 closes the challenge and arena windows and opens the match
 * waiting window; any other value changes nothing.
 */
using UnityEngine;

public class C_101326_LeiTaiSai_ApplyResult
{
	public static void parseData()
	{
		byte isSucess = HKNetCore.HKNetWorkMessageBack.ReadByte();
		if(isSucess == 1){
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.LeiTaiSaiTiaoZhanWindow, true);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JingJiChangWindow, true);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow, false);
		}
	}
}
