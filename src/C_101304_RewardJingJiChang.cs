/*
 * Reads the 1v1 result and passes it to the arena window's fightResult, then stops sending attack
 * messages. The field layout depends on the invitation config flag. Without the flag, the message
 * always carries old score, gained score, enemy name and rank id. With it, the score fields follow
 * only when the obtained byte is 0, and otherwise the window receives zeros.
 */
using UnityEngine;
using HKNetCore;

public class C_101304_RewardJingJiChang {

    public static void parseData()
    {
        if (!HKDevSystemConfig.JingJiChang_Invitation)
        {
            //1对1决斗场比赛结果返回
            byte isWin = HKNetCore.HKNetWorkMessageBack.ReadByte();
            int oldScore = HKNetCore.HKNetWorkMessageBack.ReadInt();  //积分 ，例如：1000
            int winScore = HKNetCore.HKNetWorkMessageBack.ReadInt();  //例如：5  ，升级后是1005分
            string enemyName = HKNetCore.HKNetWorkMessageBack.ReadString();
            int num = HKNetCore.HKNetWorkMessageBack.ReadInt();      //scoreAreaIcon段位id ，从0开始 

            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChang1V1FuBenWindow, false);
            JingJiChang1V1FuBenWindow script1V1 = window.GetComponent<JingJiChang1V1FuBenWindow>();
            // In this branch the fifth argument is the rank id, while the other branch passes the
            // league id in that position.
            script1V1.fightResult(oldScore, winScore, enemyName, isWin, num);
        }
        else
        {
            byte isWin = HKNetCore.HKNetWorkMessageBack.ReadByte();
            string enemyName = HKNetCore.HKNetWorkMessageBack.ReadString();
            byte isget = HKNetCore.HKNetWorkMessageBack.ReadByte();//1代表获得 0代表未获得
            int oldScore = 0,winScore=0;
            int leagueId = 0;
            // When isget is 1, nothing more is read, and oldScore, winScore and leagueId are
            // passed as 0.
            if (isget == 0)
            {
                oldScore = HKNetCore.HKNetWorkMessageBack.ReadInt();  //原始积分 
                winScore = HKNetCore.HKNetWorkMessageBack.ReadInt();  //例如：5  ，升级后是1005分
                leagueId = HKNetCore.HKNetWorkMessageBack.ReadInt(); //原始段位
            }
            
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChang1V1FuBenWindow, false);
            JingJiChang1V1FuBenWindow script1V1 = window.GetComponent<JingJiChang1V1FuBenWindow>();
            script1V1.fightResult(oldScore, winScore, enemyName, isWin, leagueId);
        }

        // This runs after either branch and pairs with StartSendAttackMessage from the countdown
        // reply.
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StopSendAttackMessage();
	}
}
