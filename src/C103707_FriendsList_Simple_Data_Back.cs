/// <summary>
/// 103707 好友列表_简略好友信息返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C103707_FriendsList_Simple_Data_Back
{
    public static void parseData()
    {
        HKDebug.Warring("103707 好友列表_简略好友信息返回: 没有处理");
    }
}
