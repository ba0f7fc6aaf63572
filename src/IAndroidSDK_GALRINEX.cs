/// <summary>
/// 安卓发行商 SDK 的调用接口，由 HKAndroidSDK_GALRINEX 实现
/// </summary>
public interface IAndroidSDK_GALRINEX
{
}
