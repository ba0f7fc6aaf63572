// Stand-in for Unity's engine: WWW (written from its callers in src/). Reads file:// URLs and plain paths from disk and
// fetches http(s) URLs with HttpClient, in the background; a coroutine that yields it waits until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_http = new HttpClient();
        private readonly Task<byte[]> m_task;
        private AssetBundle m_bundle;
        private Texture2D m_texture;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_task = Fetch(url, form);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public string url { get; private set; }
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
        public bool isDone => m_task.IsCompleted;
        public float progress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;
        public string error => m_task.IsFaulted ? m_task.Exception.GetBaseException().Message : null;
        public byte[] bytes => m_task.IsCompletedSuccessfully ? m_task.Result : new byte[0];
        public int size => bytes.Length;
        public string text => System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public AssetBundle assetBundle => m_bundle ?? (m_bundle = isDone && error == null ? new AssetBundle(AssetBundle.NameOf(url.Split('?')[0]), bytes) : null);
        public AudioClip audioClip => isDone ? new AudioClip { name = Path.GetFileNameWithoutExtension(url) } : null;
        public Texture2D texture => m_texture ?? (m_texture = Image());
        public Texture2D textureNonReadable => texture;
        public override bool keepWaiting => !isDone;

        public void Dispose()
        {
        }

        // Art that is missing or not an image gives a blank texture, as the engine gives its red-on-white placeholder.
        private Texture2D Image()
        {
            var t = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            t.LoadImage(bytes);
            t.name = Path.GetFileNameWithoutExtension(url);
            return t;
        }

        private static async Task<byte[]> Fetch(string url, WWWForm form)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile)
            {
                return await File.ReadAllBytesAsync(uri != null && uri.IsFile ? uri.LocalPath : url);
            }
            HttpResponseMessage response = form != null ? await s_http.PostAsync(uri, new ByteArrayContent(new byte[0])) : await s_http.GetAsync(uri);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }
    }
}
