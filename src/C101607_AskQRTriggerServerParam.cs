/*
 * Logs the trigger parameter string from the server and passes it, unparsed, to the trigger
 * currently being queried.
 */
using HKNetCore;
/// <summary>
/// 奎罗米特 查询触发器时返回参数
/// </summary>
public class C101607_AskQRTriggerServerParam
{
    public static void parseData()
    {
        string _params = HKNetWorkMessageBack.ReadString();
        HKDebug.Log("服务器返回参数：" + _params, "g", "HKDEBUG");
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ParamToCurrentTrigger(_params);
    }
}
