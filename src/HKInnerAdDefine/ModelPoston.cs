namespace HKInnerAdDefine
{
    /// <summary>
    /// 内部广告模型的位置，服务器按字节下发，从1开始，对应界面上的第几个模型挂点
    /// </summary>
    public enum ModelPoston
    {
    }
}
