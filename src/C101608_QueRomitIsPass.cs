/*
 * Reads the cleared flag and the buff id and stores both on static fields of QueRomitManager, not
 * on its singleton instance.
 */
using HKNetCore;
/// <summary>
/// 是否通关返回
/// </summary>
public class C101608_QueRomitIsPass
{
    public static void parseData()
    {
        bool _finish = HKNetWorkMessageBack.ReadBool();
        int _buff = HKNetWorkMessageBack.ReadInt();
        HKDebug.Log("服务器返回，梅洛密室是否通关："+_finish+"Buff Id:"+_buff , "g", "HKDEBUG");
        QueRomitManager.IsFinish = _finish;
        QueRomitManager.BuffId = _buff;
    }
}
