/*
 * Routes the CLRSharp environment's log, warning and error messages to the matching HKDebug
 * outputs.
 */
using CLRSharp;

public class HKLLogger : ICLRSharp_Logger
{
    public void Log(string str)
    {
        HKDebug.Log(str);
    }

    public void Log_Warning(string str)
    {
        HKDebug.Warring(str);
    }

    public void Log_Error(string str)
    {
        HKDebug.Error(str);
    }
}
