using HKNetCore;

/// <summary>
/// 102505 沐浴圣光更新玩家扣次数_102505: b rewards got today, b daily limit; the bath window shows
/// them when open.
/// </summary>
public class C102505_BathHolyLightUpdateTimes
{
    public static void parseData()
    {
        HKBathHolyLightEnterEvent.bathHolyLightNuberInt = HKNetWorkMessageBack.ReadByte();
        HKBathHolyLightEnterEvent.bathHolyLightMaxInt = HKNetWorkMessageBack.ReadByte();
        HKUIBathHolyLightWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIBathHolyLightWindow>(HKUIDefine.WindowType.BathHolyLightWindow, false);
        if (window != null && window.gameObject.activeInHierarchy)
        {
            window.OnUpdate(HKBathHolyLightEnterEvent.bathHolyLightNuberInt, HKBathHolyLightEnterEvent.bathHolyLightMaxInt);
        }
    }
}
