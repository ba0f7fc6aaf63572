namespace HKUltimateChallengeDefine
{
    /// <summary>
    /// 终极挑战当天的挑战类型
    /// </summary>
    public enum ChanllengeType
    {
    }
}
