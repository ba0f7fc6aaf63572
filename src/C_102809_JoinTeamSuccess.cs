/*
 * Stores the joined team's type byte on HKTeamListNetData before telling HKHeroListManager that
 * joining succeeded.
 */
using UnityEngine;
/// <summary>
/// 通知前端加入队伍成功
/// </summary>
public class C_102809_JoinTeamSuccess
{

	public C_102809_JoinTeamSuccess()
    { }

    public static void parseData()
    {
        //1:组队入侵 2:组队挑战
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKHeroListManager>.GetInstance().JoinTeamSuccess();
    }
}
