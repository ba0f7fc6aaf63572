/*
 * Stores the server's liveness value on the liveness data singleton, then has the city main
 * manager re-check its liveness tips.
 */
using UnityEngine;

public class C100608_LiveNessValue_Back
{
    public static void parseData()
    {
        int value = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKLiveNessNetData>.GetInstance().m_currentLiveNessValue = value;
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckLivenessTips();
    }
}
