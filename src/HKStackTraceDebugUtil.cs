/*
 * Logs the current call stack through HKDebug, one line per frame with file name, method and line
 * number.
 */
using UnityEngine;
using System.Diagnostics;
/// <summary>
/// debug用的堆栈打印类，方便查看错误日志
/// </summary>
public class HKStackTraceDebugUtil
{
    /// <summary>
    /// 打印堆栈方法
    /// </summary>
    public static void printStackTrace()
    {
        // Passing true requests file and line data. Frame 0 is this method, later frames are its
        // callers. Without debug symbols, file and line may come back empty or 0.
        StackTrace hktrace = new StackTrace(true);
        string tmpStr = string.Empty;
        //将堆栈展开各个方法打印出来
        for (int i = 0; i < hktrace.FrameCount; i++)
        {
            StackFrame sf = hktrace.GetFrame(i);
            //注意 堆栈的顺序是由深到浅的
            tmpStr += "(" + sf.GetFileName() + "---" + sf.GetMethod() + "---" + sf.GetFileLineNumber() + ")\n";
        }
        HKDebug.Log("堆栈==" + tmpStr, "g");
    }
}
