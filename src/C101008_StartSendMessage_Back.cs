/*
 * Logs the message and an error; nothing is read from the buffer.
 */
using UnityEngine;
using HKNetCore;

public class C101008_StartSendMessage_Back
{
    public static void parseData()
    {
        HKDebug.LogOrange("发起会话请求");
        HKDebug.Error("消息废弃:101008");
    }
}
