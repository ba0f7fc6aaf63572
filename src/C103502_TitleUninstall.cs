/*
 * Passes the title id that is equipped after the removal to the title manager.
 */
using HKNetCore;

public class C103502_TitleUninstall
{
    public static void parseData()
    {
        int _currentForId = HKNetWorkMessageBack.ReadInt();//现在装备的称号
        HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().UnInstallTitle(_currentForId);
    }


}
