// Stand-in for the BestHTTP plugin: HTTPFormUsage, how a request's fields are sent (written from its callers in src/).
namespace BestHTTP.Forms
{
    public enum HTTPFormUsage
    {
        UrlEncoded
    }
}
