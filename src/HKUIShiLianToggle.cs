using UnityEngine;

/// <summary>
/// Tags a toggle with its trial level; HKShiLianZhiDiWindow reads myLv.
/// </summary>
public class HKUIShiLianToggle : UnityEngine.MonoBehaviour
{
    public HKShiLianDefine.ShiLianLv myLv;
}
