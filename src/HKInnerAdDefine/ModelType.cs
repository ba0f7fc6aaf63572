namespace HKInnerAdDefine
{
    /// <summary>
    /// 内部广告展示的模型类型，服务器按字节下发
    /// </summary>
    public enum ModelType
    {
        Mercen = 1,     //佣兵
        Monster = 2,    //怪物
        Player = 3,     //玩家
    }
}
