namespace HKShiLianDefine
{
    /// <summary>
    /// 试炼界面状态，默认值0为普通状态
    /// </summary>
    public enum UIState
    {
        SetMercen = 1,  //设置出战佣兵
    }
}
