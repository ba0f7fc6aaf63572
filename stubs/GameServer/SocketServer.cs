// Stand-in for the game server's network side: the client's wire format (HKNetCore) on 127.0.0.1, a session for each
// connection, each request handed to the handler registered for its id (LoginHandlers, CityHandlers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class SocketServer
    {
        public readonly World World;
        public readonly Dictionary<int, Action<Session, In>> Handlers = new Dictionary<int, Action<Session, In>>();
        private readonly TcpListener listener;

        public SocketServer(int port, World world)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            World = world;
            LoginHandlers.Register(Handlers);
            CityHandlers.Register(Handlers);
            BagHandlers.Register(Handlers);
            SkillHandlers.Register(Handlers);
            ChatHandlers.Register(Handlers);
            ShopHandlers.Register(Handlers);
            FriendHandlers.Register(Handlers);
            TaskHandlers.Register(Handlers);
            InstanceHandlers.Register(Handlers);
            SettingHandlers.Register(Handlers);
            SignHandlers.Register(Handlers);
            RankHandlers.Register(Handlers);
            GuildHandlers.Register(Handlers);
            EquipHandlers.Register(Handlers);
            ActivityHandlers.Register(Handlers);
            TeamHandlers.Register(Handlers);
            MercenHandlers.Register(Handlers);
            TrialHandlers.Register(Handlers);
            WorldBossHandlers.Register(Handlers);
            PeerageHandlers.Register(Handlers);
            BathHandlers.Register(Handlers);
            ArenaHandlers.Register(Handlers);
            LadderHandlers.Register(Handlers);
            QueRomitHandlers.Register(Handlers);
            CarnivalHandlers.Register(Handlers);
            HuntKillHandlers.Register(Handlers);
            TurnedHandlers.Register(Handlers);
            LeiTaiHandlers.Register(Handlers);
            RiftHandlers.Register(Handlers);
            DungeonHandlers.Register(Handlers);
            VipHandlers.Register(Handlers);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var session = new Session(listener.AcceptTcpClient(), this);
                        new Thread(session.Run) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                    // stopped
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (World)
            {
                World.Sessions.ForEach(s => s.Close());
            }
        }
    }

    /// <summary>One connected client: u32 body length | u8 type 0 | body (i32 command id, then the fields), big-endian.</summary>
    public class Session
    {
        private static int count;
        public readonly int Id = Interlocked.Increment(ref count);
        public Account Account;
        public int ServerId;
        public Role Role;
        public bool InCity;
        // The team type whose list the client shows (102806), 0 when none.
        public int TeamList;
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly SocketServer server;

        public Session(TcpClient client, SocketServer server)
        {
            this.client = client;
            this.server = server;
            stream = client.GetStream();
        }

        public World World => server.World;

        public void Run()
        {
            lock (server.World)
            {
                server.World.Sessions.Add(this);
            }
            Console.WriteLine("[" + Id + "] connected");
            try
            {
                while (true)
                {
                    byte[] header = Read(5);
                    var request = new In(Read((header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3]));
                    Action<Session, In> handler;
                    lock (server.World)
                    {
                        if (server.Handlers.TryGetValue(request.Cmd, out handler))
                        {
                            try
                            {
                                handler(this, request);
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("[" + Id + "] request " + request.Cmd + " failed: " + e.Message);
                            }
                        }
                        else
                        {
                            Console.WriteLine("[" + Id + "] request " + request.Cmd + " unknown: not answered");
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (server.World)
            {
                server.World.Sessions.Remove(this);
                CityHandlers.Leave(this);
                FriendHandlers.Leave(this);
                RiftHandlers.Leave(this);
                TeamHandlers.Leave(this);
            }
            Close();
            Console.WriteLine("[" + Id + "] disconnected");
        }

        // -40000: b 1 a tip, b direction, i -9999 the text given, i 1, str text; when refused, the refusal's tip.
        public bool Refused(bool refused, string text)
        {
            if (refused)
            {
                Send(new Out(-40000).Byte(1).Byte(0).Int(-9999).Int(1).Str(text));
            }
            return refused;
        }

        public void Send(Out message)
        {
            byte[] body = message.ToArray();
            byte[] packet = new byte[5 + body.Length];
            packet[0] = (byte)(body.Length >> 24);
            packet[1] = (byte)(body.Length >> 16);
            packet[2] = (byte)(body.Length >> 8);
            packet[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, packet, 5, body.Length);
            try
            {
                stream.Write(packet);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // gone (or closed by the server's stop): its reader ends the session
            }
        }

        public void Close()
        {
            client.Close();
        }

        private byte[] Read(int size)
        {
            byte[] buffer = new byte[size];
            for (int read = 0; read < size; )
            {
                int n = stream.Read(buffer, read, size - read);
                if (n <= 0)
                {
                    throw new IOException("closed");
                }
                read += n;
            }
            return buffer;
        }
    }

    /// <summary>A request's body, read in order: its command id first, then the fields the handler expects.</summary>
    public class In
    {
        public readonly int Cmd;
        private readonly byte[] data;
        private int at;

        public In(byte[] body)
        {
            data = body;
            Cmd = Int();
        }

        public byte Byte() => data[at++];
        public short Short() => (short)Big(2);
        public int Int() => (int)Big(4);
        public float Float() => BitConverter.Int32BitsToSingle(Int());

        public string Str()
        {
            int length = (ushort)Short();
            at += length;
            return Encoding.UTF8.GetString(data, at - length, length);
        }

        private long Big(int size)
        {
            long value = 0;
            for (int i = 0; i < size; i++)
            {
                value = (value << 8) | data[at++];
            }
            return value;
        }
    }

    /// <summary>A reply or push: its command id (negative) first, then the fields, each method adding one.</summary>
    public class Out
    {
        private readonly MemoryStream body = new MemoryStream();

        public Out(int cmd)
        {
            Int(cmd);
        }

        public Out Byte(int value) => Big(value, 1);
        public Out Short(int value) => Big(value, 2);
        public Out Int(int value) => Big(value, 4);
        public Out Long(long value) => Big(value, 8);
        public Out Float(float value) => Int(BitConverter.SingleToInt32Bits(value));

        public Out Str(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            Short(bytes.Length);
            body.Write(bytes);
            return this;
        }

        public byte[] ToArray() => body.ToArray();

        private Out Big(long value, int size)
        {
            for (int i = size - 1; i >= 0; i--)
            {
                body.WriteByte((byte)(value >> (8 * i)));
            }
            return this;
        }
    }
}
