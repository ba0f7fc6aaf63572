/*
 * The message carries no payload; it only tells the manager that the server ended the session.
 */
using UnityEngine;
using HKNetCore;

/// <summary>
/// 退出的退出服务器引导
/// </summary>
public class C101610_QueRomitQuit
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ServerQuit();
    }
}
