// Stand-in for the BestHTTP plugin: OnRequestFinishedDelegate, a request's callback (written from its callers in src/).
namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
