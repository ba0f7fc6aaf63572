/*
 * Handles the server's confirmation of one sign-in. It marks that sign-in id as HasSinIn, updates
 * the sign-in window if it is open, rechecks the main city tip, and shows a tip for each reward
 * item with its amount scaled by VIP status.
 */
using System.Collections.Generic;
using UnityEngine;

public class C102402_DoSignIn_Back
{
	public C102402_DoSignIn_Back()
    { }
    /// <summary>
    /// 签到返回
    /// </summary>
    public static void parseData()
    {
        HKDebug.Log("获取签到返回.");
        int id = HKNetCore.HKNetWorkMessageBack.ReadShort();//签到ID

        Table_SignInModel dataModel = HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().GetSignInDataById(id);
        // The state is changed by sign-in id on HKSignInDataManager, while the window is given the
        // table row looked up from the same id.
        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().ChangeSignInState(id, (int)HKDataDefine.HKSignInState.HasSinIn);

        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.SignInWindow, false);
        if (go != null && go.activeInHierarchy)
        {
            HKSignInWindow win = go.GetComponent<HKSignInWindow>();
            win.ChangeSigninItemState(dataModel);
        }
        //通知主界面选择提示
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckSigninTip();


        // Doubling applies only when the row's vip_level is non-zero and no higher than the
        // hero's. For example, vip_level 3 with hero VIP 5 gives state 2, so a reward of 10 is
        // shown as 20; vip_level 0 or 6 gives state 1.
        bool isVip = !(dataModel.vip_level == 0 || dataModel.vip_level > HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel);

        int state = isVip ? 2 : 1;

        HKItemDataBase itemData;
        foreach (KeyValuePair<int, int> rewardData in dataModel.RewardItemList)
        {
            itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(rewardData.Key);
            // Reward items with no item data produce no tip.
            if (itemData != null)
            {
                if (itemData.kind == HKItemDefine.ItemKind.Stone)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("获得 {0} x [77e8ef]{1}[-]", HKItemDefine.ColoringWidthGradeFontColor_Stone_str(itemData.name_i18n, (byte)itemData.grade), (rewardData.Value * state)), false);
                }
                else
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("获得 {0} x [77e8ef]{1}[-]", HKItemDefine.ColoringWidthGradeFontColor_str(itemData.name_i18n, (byte)itemData.grade), (rewardData.Value * state)), false);
                }
            }
        }
    }
}
