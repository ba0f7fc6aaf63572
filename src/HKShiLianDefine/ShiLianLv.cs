/*
 * Declares the Easy, Normal and Hard trial difficulties used by the trial screens.
 */
namespace HKShiLianDefine
{
    /// <summary>
    /// 试炼难度，数值即试炼表的ID
    /// </summary>
    public enum ShiLianLv
    {
        Easy = 1,
        Normal = 2,
        Hard = 3,
    }
}
