/*
 * Updates the recruit window state. It reads a byte state, a mercenary id, an int free value and a
 * byte extra value, and stores the state and free value on the recruit manager. All four values
 * are passed to the recruit window only when that window exists and is active in the hierarchy.
 */
using UnityEngine;

public class C101212_OpenMercenRecruitWin_Back
{
    // Methods
    public static void parseData()
    {
        byte state = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int mercenId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int freeValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int extraValue = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().SetFreeRecruitState(state, freeValue);
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenRecruitWindow, false);
        if (window != null)
        {
            HKMercenRecruitWindow component = window.GetComponent<HKMercenRecruitWindow>();
            if ((component != null) && window.activeInHierarchy)
            {
                component.SetData(state, mercenId, freeValue, extraValue);
            }
        }
    }
}
