using UnityEngine;

public class HKLocalVersion : ScriptableObject
{
    //0：正常发布模式 1:在线更新 2：IOS的登录模式 LoginTypeOnlineUpdate LoginTypeIOS
    public int loginType;

    //本地版本
    public string localVersion = string.Empty;
}
