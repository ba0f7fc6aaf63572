// Stand-in for the BestHTTP plugin: AuthenticationTypes, the kinds of HTTP authentication (written from its callers in src/).
namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes
    {
        Unknown
    }
}
