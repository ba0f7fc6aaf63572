/// <summary>
/// 数据状态定义
/// </summary>
public class HKDataDefine
{
    /// <summary>
    /// 签到状态 (HKSignInData.state): 1/未签到(红) 2/已签到(白) 3/未达成(灰)
    /// </summary>
    public enum HKSignInState
    {
        HasComplete = 1,    //已达成未签到
        HasSinIn = 2,       //已签到
        NoComplete = 3,     //未达成
    }
}
