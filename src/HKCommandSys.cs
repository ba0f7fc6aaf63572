using HKNetCore;

/// <summary>
/// 服务器返回消息的处理类的基类：cmd 是它处理的返回命令号（请求号取负），
/// parseData 用 HKNetWorkMessageBack 按顺序读出消息内容。
/// </summary>
public abstract class HKCommandSys
{
    protected int cmd;

    public abstract void parseData(HKNetWorkMessageBack manager, HKNetBackMessagePackage _messagePackage = null);
}
