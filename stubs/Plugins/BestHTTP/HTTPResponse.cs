// Stand-in for the BestHTTP plugin: HTTPResponse, a server's answer (written from its callers in src/).
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public string Message { get; internal set; }
        /// <summary>The body; null when it was streamed (see GetStreamedFragments).</summary>
        public byte[] Data { get; internal set; }
        public bool IsStreamingFinished { get; internal set; }
        internal List<byte[]> fragments;

        public bool IsSuccess
        {
            get { return StatusCode >= 200 && StatusCode < 300; }
        }

        public string DataAsText
        {
            get { return Data == null ? null : Encoding.UTF8.GetString(Data); }
        }

        /// <summary>The streamed body in pieces of the request's StreamFragmentSize, each handed out once.</summary>
        public List<byte[]> GetStreamedFragments()
        {
            List<byte[]> result = fragments;
            fragments = null;
            return result;
        }
    }
}
