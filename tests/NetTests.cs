/*
 * These tests act as a loopback TCP server for HKNetManager. The constructor makes the manager
 * connect and keeps the accepted socket. Each test either sends big-endian packets with Reply,
 * built from Int, Short and Str, or reads the client's packets with ReadFully. Dispose then hangs
 * up and checks that the session closed itself. HangUp waits for both session threads to end, so
 * the next test's Connect starts with no old threads left. Session reaches the manager's private
 * "session" field by reflection, so renaming that field breaks every test here.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using HKNetCore;
using Xunit;
using static TestGame;

// The tests share the game's singletons and static tables, so none of them runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The network part: a server on 127.0.0.1 talks to HKNetManager in the wire format
/// (4-byte big-endian body length, 1 byte message type 0, body = 4-byte command id + big-endian fields).
/// </summary>
public class NetTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port, which Connect and the reconnect test read back from
    /// LocalEndpoint.
    /// </summary>
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly Socket server;

    public NetTests()
    {
        server = Connect(listener);
        // With this timeout, ReadFully throws after 5 s if the client sends nothing, instead of
        // blocking the run.
        server.ReceiveTimeout = 5000;
    }

    // The server hangs up and the session closes itself from its receiver thread, as when a server drops a client.
    public void Dispose()
    {
        HangUp(server, listener);
        Assert.True(Session().Closed);
    }

    // A server on 127.0.0.1 that HKNetManager connects to.
    internal static Socket Connect(TcpListener listener)
    {
        HKMsgPressDefine.getInstance().init();
        listener.Start();
        // The listener is started first, so the client's connect is queued and AcceptSocket
        // returns it. A result of 0 is taken as success.
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
        return listener.AcceptSocket();
    }

    // The server hangs up, and the session's threads end before the next test connects.
    internal static void HangUp(Socket server, TcpListener listener)
    {
        // Shutdown before Close ends the stream, so the client's receiver sees the peer close.
        server.Shutdown(SocketShutdown.Both);
        server.Close();
        listener.Stop();
        var session = Session();
        // A thread still alive after 5 s fails the test rather than leaking into the next one.
        Assert.True(session.receiverThread.Join(5000));
        Assert.True(session.senderThread.Join(5000));
    }

    internal static HKSession Session()
    {
        return (HKSession)typeof(HKNetManager).GetField("session", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(HKNetManager.GetInstance());
    }

    // One packet from the server: u32 body length, type 0, i32 id, fields; big-endian.
    internal static void Reply(Socket server, int cmd, Action<BinaryWriter> fields)
    {
        // The body is built first because the header needs its length. For example, id plus one
        // Int field gives an 8-byte body and a 13-byte packet.
        var body = new MemoryStream();
        var w = new BinaryWriter(body);
        Int(w, cmd);
        fields(w);
        var packet = new MemoryStream();
        var p = new BinaryWriter(packet);
        Int(p, (int)body.Length);
        p.Write((byte)0);
        p.Write(body.ToArray());
        server.Send(packet.ToArray());
    }

    internal static void Int(BinaryWriter w, int v)
    {
        // BinaryWriter.Write(int) is little-endian, so the bytes are written high first by hand:
        // 258 becomes 00 00 01 02.
        w.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
    }

    internal static void Short(BinaryWriter w, int v)
    {
        // Only the low 16 bits are written, so values range from 0 to 65535.
        w.Write(new[] { (byte)(v >> 8), (byte)v });
    }

    internal static void Str(BinaryWriter w, string s)
    {
        // The prefix counts UTF-8 bytes, not characters: "限时活动" has 4 characters and 12 bytes.
        byte[] b = Encoding.UTF8.GetBytes(s);
        Short(w, b.Length);
        w.Write(b);
    }

    private byte[] ReadFully(int count)
    {
        byte[] buffer = new byte[count];
        // Receive may return fewer bytes than asked, so the loop repeats until count is reached. A
        // return of 0 means the client closed.
        for (int read = 0; read < count; )
        {
            int n = server.Receive(buffer, read, count - read, SocketFlags.None);
            Assert.True(n > 0, "connection closed");
            read += n;
        }
        return buffer;
    }

    [Fact]
    public void ServerReplyReachesItsRegisteredHandler()
    {
        // Static state is reset so that PumpUntil waits for this reply, not for data left by an
        // earlier test.
        HKUIInnerAdWndow.data = null;
        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().innerAD_isOpen = false;

        Reply(server, -103901, w =>
        {
            Str(w, "限时活动");
            Str(w, "bg_01");
            w.Write((byte)2);
            w.Write((byte)1);
            // The float goes out as its IEEE bits through Int, so it is big-endian like the other
            // fields.
            Int(w, BitConverter.SingleToInt32Bits(1.5f));
            Str(w, "1001|2");
            Str(w, "0,1,0");
        });
        PumpUntil(() => HKUIInnerAdWndow.data != null);

        var ad = HKUIInnerAdWndow.data;
        Assert.NotNull(ad);
        Assert.Equal("限时活动", ad.title);
        Assert.Equal("bg_01", ad.backgroundName);
        Assert.Equal(HKInnerAdDefine.ModelType.Monster, ad.modelType);
        Assert.Equal(1, (int)ad.modelPosion);
        Assert.Equal(1.5f, ad.modelScale);
        Assert.Equal("1001|2", ad.modelParams);
        Assert.Equal("0,1,0", ad.modelOffset);
        Assert.True(HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().innerAD_isOpen);
    }

    [Fact]
    public void UnknownOrFailingReplyDoesNotStopTheNextOne()
    {
        HKUIInnerAdWndow.data = null;

        // The good reply below is checked only after an unhandled id and a truncated body, and the
        // connection must still be up.
        Reply(server, -777777, w => Int(w, 5));        // no handler registered
        Reply(server, -103901, w => Str(w, "cut"));    // handler reads past the end of its message
        Reply(server, -103901, w =>
        {
            Str(w, "ok");
            Str(w, "");
            w.Write((byte)1);
            w.Write((byte)2);
            Int(w, BitConverter.SingleToInt32Bits(0.5f));
            Str(w, "");
            Str(w, "");
        });
        PumpUntil(() => HKUIInnerAdWndow.data != null && HKUIInnerAdWndow.data.title == "ok");

        Assert.NotNull(HKUIInnerAdWndow.data);
        Assert.Equal("ok", HKUIInnerAdWndow.data.title);
        Assert.Equal(0.5f, HKUIInnerAdWndow.data.modelScale);
        Assert.True(HKNetManager.GetInstance().getConnectState());
    }

    [Fact]
    public void ClientRequestGoesOutInTheWireFormat()
    {
        HKRequestManager.getInstance().reqRoleInfo(1, "HKScene_主城", new UnityEngine.Vector3(1.5f, -2f, 3.25f));

        byte[] header = ReadFully(5);
        // This reverses Int: the four header bytes form the body length, and byte 4 is the message
        // type.
        int size = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
        Assert.Equal(0, header[4]);
        var body = new BinaryReader(new MemoryStream(ReadFully(size)));
        Func<int> readInt = () => { byte[] b = body.ReadBytes(4); return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3]; };

        Assert.Equal(100006, readInt());
        Assert.Equal(1, body.ReadByte());
        byte[] len = body.ReadBytes(2);
        Assert.Equal("HKScene_主城", Encoding.UTF8.GetString(body.ReadBytes((len[0] << 8) | len[1])));
        Assert.Equal(1.5f, BitConverter.Int32BitsToSingle(readInt()));
        Assert.Equal(-2f, BitConverter.Int32BitsToSingle(readInt()));
        Assert.Equal(3.25f, BitConverter.Int32BitsToSingle(readInt()));
        // Ending exactly at size proves the body carries no fields beyond those read.
        Assert.Equal(size, body.BaseStream.Position);
    }

    // Reconnect and relogin close a live connection from the game thread: its threads end quietly and a new connection works.
    [Fact]
    public void CloseServerOnALiveConnectionLetsTheNextOneOpen()
    {
        // The threads are captured before closeServer, so the joins wait on this connection's
        // threads, not on ones a reconnect creates.
        Thread receiver = Session().receiverThread, sender = Session().senderThread;
        HKNetManager.GetInstance().closeServer();
        Assert.True(receiver.Join(5000));
        Assert.True(sender.Join(5000));
        Assert.False(HKNetManager.GetInstance().getConnectState());
        Assert.True(Session().Closed);

        // The listener is still started, so the same port accepts the second connection.
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
        using (Socket again = listener.AcceptSocket())
        {
            Assert.True(HKNetManager.GetInstance().getConnectState());
            again.Shutdown(SocketShutdown.Both);
        }
    }
}
