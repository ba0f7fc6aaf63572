// Stand-in for the BestHTTP plugin: HTTPRequestStates, how far a request got (written from its callers in src/).
namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        Initial,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }
}
