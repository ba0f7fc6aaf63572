// Stand-in for the BestHTTP plugin: HTTPRequest, an HTTP request made for real with System.Net.Http; its callback runs on the engine's main loop (written from its callers in src/).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BestHTTP.Forms;

namespace BestHTTP
{
    public class HTTPRequest
    {
        readonly Uri uri;
        readonly HTTPMethods methodType;
        readonly OnRequestFinishedDelegate callback;
        public HTTPRequestStates State { get; private set; }
        public Exception Exception { get; private set; }
        public HTTPFormUsage FormUsage { get; set; }
        /// <summary>
        /// Nothing reads this here, and no response is cached either way.
        /// </summary>
        public bool DisableCache { get; set; }
        public bool UseStreaming { get; set; }
        public int StreamFragmentSize { get; set; }
        public TimeSpan ConnectTimeout { get; set; }
        public TimeSpan Timeout { get; set; }
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.methodType = methodType;
            this.callback = callback;
            StreamFragmentSize = 4 * 1024;
            ConnectTimeout = TimeSpan.FromSeconds(20);
            Timeout = TimeSpan.FromSeconds(60);
        }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public HTTPRequest Send()
        {
            HTTPManager.Setup();
            State = HTTPRequestStates.Processing;
            Task.Run(Run);
            return this;
        }

        async Task Run()
        {
            HTTPResponse response = null;
            try
            {
                using (HttpClient client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = ConnectTimeout }) { Timeout = Timeout })
                {
                    HttpRequestMessage message = new HttpRequestMessage(methodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, uri);
                    if (fields.Count > 0)
                    {
                        message.Content = new FormUrlEncodedContent(fields);
                    }
                    using (HttpResponseMessage answer = await client.SendAsync(message))
                    {
                        byte[] body = await answer.Content.ReadAsByteArrayAsync();
                        response = new HTTPResponse { StatusCode = (int)answer.StatusCode, Message = answer.ReasonPhrase, IsStreamingFinished = true };
                        // Unlike BestHTTP, which calls back again as fragments arrive, the whole
                        // body is read first and the callback runs once with every fragment and
                        // IsStreamingFinished true; with the default size, a 10000-byte body gives
                        // fragments of 4096, 4096 and 1808 bytes.
                        if (UseStreaming)
                        {
                            response.fragments = new List<byte[]>();
                            for (int at = 0; at < body.Length; at += StreamFragmentSize)
                            {
                                response.fragments.Add(body.AsSpan(at, Math.Min(StreamFragmentSize, body.Length - at)).ToArray());
                            }
                        }
                        else
                        {
                            response.Data = body;
                        }
                    }
                }
                State = HTTPRequestStates.Finished;
            }
            catch (OperationCanceledException e)
            {
                Exception = e;
                State = e.InnerException is TimeoutException ? HTTPRequestStates.TimedOut : HTTPRequestStates.Aborted;
            }
            catch (HttpRequestException e) when (e.InnerException is TimeoutException || e.InnerException is OperationCanceledException)
            {
                Exception = e;
                State = HTTPRequestStates.ConnectionTimedOut;
            }
            catch (Exception e)
            {
                Exception = e;
                State = HTTPRequestStates.Error;
            }
            HTTPManager.Enqueue(() => callback(this, response));
        }
    }
}
