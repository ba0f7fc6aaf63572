/*
 * Command handler for code -100007 that reads one status byte. On 3 it reads and logs an error
 * code; on 1 or any other value it reads nothing more.
 */
using HKNetCore;
using UnityEngine;

public class C100007_CheckCreateRoleBack : HKCommandSys
{
    public C100007_CheckCreateRoleBack()
    {
        cmd = -100007;
    }
    public override void parseData(HKNetWorkMessageBack manager, HKNetBackMessagePackage _messagePackage = null)
    {
        byte isError = HKNetWorkMessageBack.ReadByte();
        if (isError == 1)
        {
            //正常验证，无异常发生
        }
        else if (isError == 3)
        {
            Debug.LogError("msg error code" + HKNetWorkMessageBack.ReadInt());
        }
    }
}
