// Stand-in for the publisher's web servers (resource check, notice, server list): plain HTTP/1.1 on 127.0.0.1 that the
// client reaches as its proxy (HTTP_PROXY). The path decides the answer: the files under www/, or a computed one.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public class WebServer
    {
        // The client's ResKind, in order: a version file lists its kind by number.
        private static readonly string[] Kinds = { "Scene" };
        private readonly string root = Path.Combine(AppContext.BaseDirectory, "www");
        private readonly TcpListener listener;
        private readonly World world;
        private readonly int gamePort;

        public WebServer(int port, World world, int gamePort)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.world = world;
            this.gamePort = gamePort;
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Serve(client));
                }
            }) { IsBackground = true }.Start();
        }

        // One request a connection: in proxy form the target is an absolute URI; host and query don't matter.
        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                if (request.Length < 3)
                {
                    return;
                }
                string target = request[1].StartsWith("/") ? "http://localhost" + request[1] : request[1];
                string path = Uri.UnescapeDataString(new Uri(target).AbsolutePath);
                byte[] body = Answer(path);
                Console.WriteLine("web " + request[0] + " " + request[1] + " -> " + (body == null ? "404" : body.Length + " bytes"));
                string head = body == null ? "HTTP/1.1 404 Not Found\r\nContent-Length: 0" : "HTTP/1.1 200 OK\r\nContent-Length: " + body.Length;
                stream.Write(Encoding.ASCII.GetBytes(head + "\r\nConnection: close\r\n\r\n"));
                stream.Write(body ?? new byte[0]);
            }
        }

        private byte[] Answer(string path)
        {
            string file = root + path;
            if (path.EndsWith("/GetServerListByPlatformId.action"))
            {
                return JsonSerializer.SerializeToUtf8Bytes(world.Data.Servers.Select((name, i) =>
                    new { id = i + 1, serverName = name, serverIp = "127.0.0.1", serverPort = gamePort, serverStatus = 1 }));
            }
            if (path.EndsWith("/HKVersion.assetBundle.compress"))
            {
                string folder = Path.GetDirectoryName(file);
                return Directory.Exists(folder) ? Zip("HKVersion.assetBundle", Encoding.UTF8.GetBytes(Version(folder))) : null;
            }
            if (path.EndsWith(".compress") && File.Exists(file.Substring(0, file.Length - 9)))
            {
                string bundle = file.Substring(0, file.Length - 9);
                return Zip(Path.GetFileName(bundle), File.ReadAllBytes(bundle));
            }
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        // The version file of a kind's folder: an HKAssetContentItem (JSON) for each bundle there, each followed by '~'.
        private static string Version(string folder)
        {
            var text = new StringBuilder();
            foreach (string file in Directory.GetFiles(folder, "*.assetBundle"))
            {
                byte[] bytes = File.ReadAllBytes(file);
                string name = Path.GetFileNameWithoutExtension(file), kind = Path.GetFileName(folder);
                text.Append(JsonSerializer.Serialize(new
                {
                    guid = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(name))).ToString(),
                    bundleName = name,
                    serverPath = kind + "/" + name + ".assetBundle.compress",
                    MD5 = Convert.ToHexString(MD5.HashData(bytes)),
                    kind = Array.IndexOf(Kinds, kind),
                    parentItemList = new string[0],
                    subItemContents = new object[0],
                    versoinNum = 1,
                    downloadSize = Zip(Path.GetFileName(file), bytes).Length
                })).Append('~');
            }
            return text.ToString();
        }

        // A zip of one entry, with a fixed time so that the same file always gives the same bytes (its size is listed).
        private static byte[] Zip(string name, byte[] content)
        {
            var buffer = new MemoryStream();
            using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, true))
            {
                ZipArchiveEntry entry = zip.CreateEntry(name);
                entry.LastWriteTime = new DateTimeOffset(2017, 2, 9, 0, 0, 0, TimeSpan.Zero);
                using (Stream s = entry.Open())
                {
                    s.Write(content);
                }
            }
            return buffer.ToArray();
        }
    }
}
