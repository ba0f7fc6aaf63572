/// <summary>
/// 请求管理的抽象：HKDebug 经它把客户端日志发给服务器，由 HKRequestManager 实现。
/// </summary>
public abstract class IHKRequestManager
{
    public abstract void reqClientLog(string log);
}
