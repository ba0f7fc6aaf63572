/// <summary>
/// 103701 好友列表_列表数据返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C103701_FriendsList_Tab_Data_Back
{
    public static void parseData()
    {
        HKDebug.Warring("103701 好友列表_列表数据返回: 没有处理");
    }
}
