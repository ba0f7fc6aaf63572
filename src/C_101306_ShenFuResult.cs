/*
 * When the byte is 1, tells the player the rune was eaten, sets the hero's soul to 100 and
 * refreshes the transform control window. Any other value does nothing.
 */
using UnityEngine;
using HKNetCore;

public class C_101306_ShenFuResult {

    public static void parseData()
    {
        byte isAte = HKNetCore.HKNetWorkMessageBack.ReadByte();
        if (isAte == 1)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("恭喜您吃掉神符,现在可以变身了!",false);
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currentSoul = 100;
            GameObject bianshenSkillWindowGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
            // The window is fetched with false and used without a null check, so it must already
            // exist.
            HKUIBianShenControlWindow bianSkill = bianshenSkillWindowGo.GetComponent<HKUIBianShenControlWindow>();
            bianSkill.UpdateInfo();
        }
	}
}
