// Stand-in for the Bugly crash-report SDK: BuglyAgent (written from its callers in src/; it reports nothing anywhere, exceptions stay in the engine's log).
public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
    }

    public static void InitWithAppId(string appId)
    {
    }

    public static void EnableExceptionHandler()
    {
    }
}
