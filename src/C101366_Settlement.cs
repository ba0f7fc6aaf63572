/*
 * Handles the battlefield settlement. It reads a flag, the ranking, the kill count and three point
 * totals, and may mark all rooms dead. It schedules the result display for later, and at once
 * closes the fight UI and stops sending attack messages.
 */
using HKNetCore;

public class C101366_Settlement
{
    public static void parseData()
    {
		byte flag = HKNetWorkMessageBack.ReadByte();
		// Ranking and kill count are single bytes, so each is within 0 to 255.
		int ranking = HKNetWorkMessageBack.ReadByte ();
		int killNum = HKNetWorkMessageBack.ReadByte ();
		int honor = HKNetWorkMessageBack.ReadInt ();
		int integral = HKNetWorkMessageBack.ReadInt ();
		int huntIntegral = HKNetWorkMessageBack.ReadInt ();

        HKDebug.Log (string.Format ("猎杀战场结算：排行：{0}，击杀数量：{1},荣誉值;{2},爵位积分:{3},猎杀积分:{4}", ranking, killNum, honor, integral, huntIntegral), "g", "HKDEBUG");

        // Only a flag of 1 calls RoomAllDead; any other value skips it.
        if (flag == 1) {
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance ().RoomAllDead ();
        }
        // The result screen opens one second later through vp_Timer, and the lambda captures the
        // values read above. The window closing and buff clearing below run at once, before that
        // screen appears.
        vp_Timer.In (1f, () => {
            GradeShowManager.SetHuntKill (ranking, killNum, huntIntegral, honor, integral);
        }, null);

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().ClearAllBuffShenfu();
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StopSendAttackMessage ();
                
    }
}
