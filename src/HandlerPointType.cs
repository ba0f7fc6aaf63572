/// <summary>
/// 位置同步类型: the flag byte of HKRequestManager.reqPointInfo. 4 sends the point a sprite is
/// knocked back to (HKHeroAR.SendPosToServer sends the same flag as a literal).
/// </summary>
public enum HandlerPointType
{
    AttackType = 4,
}
