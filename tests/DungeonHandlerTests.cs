using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using HKNetCore;
using Xunit;

/// <summary>
/// The mercenary dungeon's replies: a server on 127.0.0.1 sends them in the wire format and their handlers fill HKDungeonNetData.
/// </summary>
public class DungeonHandlerTests : IDisposable
{
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly Socket server;

    public DungeonHandlerTests()
    {
        HKMsgPressDefine.getInstance().init();
        listener.Start();
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
        server = listener.AcceptSocket();
    }

    public void Dispose()
    {
        HKNetManager.GetInstance().closeServer();
        server.Close();
        listener.Stop();
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().ClearData();
    }

    // The small helpers of NetTests: one packet (u32 body length, type 0, i32 id, fields), big-endian.
    private void Reply(int cmd, Action<BinaryWriter> fields)
    {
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

    private static void Int(BinaryWriter w, int v)
    {
        w.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
    }

    private static void Short(BinaryWriter w, int v)
    {
        w.Write(new[] { (byte)(v >> 8), (byte)v });
    }

    private static void Str(BinaryWriter w, string s)
    {
        byte[] b = Encoding.UTF8.GetBytes(s);
        Short(w, b.Length);
        w.Write(b);
    }

    private static void PumpUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 5000)
        {
            HKNetManager.GetInstance().Update();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void TrapDataAndScoreListFillTheDungeonData()
    {
        HKDungeonNetData netData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance();
        netData.ClearData();

        Reply(-101224, w =>
        {
            w.Write((byte)1);
            Int(w, 501);            // trap id
            w.Write((byte)1);       // Coin
            w.Write((byte)2);       // room
            Short(w, 4);
            Short(w, 6);
            Int(w, 1200);           // gold
        });
        Reply(-101244, w =>
        {
            Int(w, 35);             // own score
            Short(w, 2);
            foreach (var (id, name, rank) in new[] { (77, "东方", 2), (78, "西门", 1) })
            {
                Int(w, id);
                w.Write((byte)3);
                Int(w, 9000);
                Short(w, 42);
                Str(w, name);
                w.Write((byte)2);
                Short(w, 5);
                Short(w, rank);
                Int(w, 60 - rank);
                Int(w, 3000);
                w.Write((byte)7);
                Int(w, 4);
            }
        });
        PumpUntil(() => netData.m_dungeonScoreDataList.Count == 2);

        HKDungeonModelBaseData trap = netData.m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(2, 4, 6);
        Assert.NotNull(trap);
        Assert.Equal(501, trap.m_modelId);
        Assert.Equal(1, trap.m_modelType);
        Assert.Equal(HKDungeonNetData.TrapType.Coin, trap.m_trapType);
        Assert.Equal(1200, trap.m_gold);

        Assert.Equal(35, netData.m_myselfScoreRankNum);
        HKDungeonScoreBaseData west = netData.GetScoreDataByPlayerId(78);
        Assert.Equal("西门", west.playerName);
        Assert.Equal(3, west.occupation);
        Assert.Equal(42, west.playerLevel);
        Assert.Equal(2, west.todayDungeonLevel);
        Assert.Equal(5, west.lastDaySort);
        Assert.Equal(1, west.toDaySort);
        Assert.Equal(59, west.score);
        Assert.Equal(3000, west.CanLootGoldCont);
        Assert.Equal(7, west.messageId);
        Assert.Equal(4, west.messageNum);
    }
}
