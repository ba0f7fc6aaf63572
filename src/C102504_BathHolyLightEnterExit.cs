using HKNetCore;

/// <summary>
/// 102504 沐浴圣光进入退出_102504: b 1 when the hero is in the bath of holy light, 0 when out.
/// </summary>
public class C102504_BathHolyLightEnterExit
{
    public static void parseData()
    {
        HKBathHolyLightEnterEvent.BathHolyActivity = HKNetWorkMessageBack.ReadByte() == 1;
    }
}
