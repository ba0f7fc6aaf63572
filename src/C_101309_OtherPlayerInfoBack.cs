using UnityEngine;
using HKNetCore;

/// <summary>
/// Reads the opponent's name, level and power. The arena window's first panel is filled from the
/// local hero and the second from these values, with a fixed 1 as the third argument, and the
/// values are logged. The window is used without a null check, so it must already exist.
/// </summary>
public class C_101309_OtherPlayerInfoBack {

	public static void parseData ()
	{
        // 对手数据返回
        string name = HKNetCore.HKNetWorkMessageBack.ReadString();
        short level = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int power = HKNetCore.HKNetWorkMessageBack.ReadInt();
        JingJiChang1V1FuBenWindow script1V1 = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<JingJiChang1V1FuBenWindow>(HKUIDefine.WindowType.JingJiChang1V1FuBenWindow, false);

        HKHeroL heroSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;       
        script1V1.setRole1Data(heroSprite);
        script1V1.setRole2Data(name, level, 1, power);
        HKDebug.Log(name + " :" + level + " " + power, "g");
	}
}
