/// <summary>
/// 103708 好友列表_单人数据变化: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C103708_FriendsList_Single_List_Change_Back
{
    public static void parseData()
    {
        HKDebug.Warring("103708 好友列表_单人数据变化: 没有处理");
    }
}
