namespace HKJingJiChang1V1Define
{
    /// <summary>
    /// 切磋邀请的回复，按字节发给服务器
    /// </summary>
    public enum InvitaionResultType
    {
        Agree,  //接受
        Cancle, //拒绝
    }
}
