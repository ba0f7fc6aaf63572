using System.Collections.Generic;

/// <summary>
/// 邮件数据管理器
/// </summary>
public class HKMallDataManager : HKSingletonMonoBehaviour<HKMallDataManager>
{
    /// <summary>
    /// 消息类型的容器
    /// </summary>
    public List<HKMailVo> mailData = new List<HKMailVo>();
}
