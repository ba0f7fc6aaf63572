// Stand-in for the BestHTTP plugin: HTTPMethods, the request methods (written from its callers in src/).
namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Post
    }
}
