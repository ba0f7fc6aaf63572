/*
 * Feeds dungeon replies to the client's handlers without the game server. The constructor opens a
 * loopback listener and keeps the socket Connect returns; each Reply writes one message there, and
 * PumpUntil runs until the HKDungeonNetData singleton is filled. Dispose closes both ends and
 * clears the singleton.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using static NetTests;
using static TestGame;

/// <summary>
/// The mercenary dungeon's replies: a server on 127.0.0.1 sends them in the wire format and their handlers fill HKDungeonNetData.
/// </summary>
public class DungeonHandlerTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port.
    /// </summary>
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly Socket server;

    public DungeonHandlerTests()
    {
        server = Connect(listener);
    }

    public void Dispose()
    {
        HKNetManager.GetInstance().closeServer();
        server.Close();
        listener.Stop();
        HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().ClearData();
    }

    [Fact]
    public void TrapDataAndScoreListFillTheDungeonData()
    {
        HKDungeonNetData netData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance();
        // Cleared first, since the singleton keeps data from earlier tests.
        netData.ClearData();

        // One trap: a count byte, then id, type byte, room, two cell indices and gold;
        // GetModelBaseData(2, 4, 6) finds it by room and cells.
        Reply(server, -101224, w =>
        {
            w.Write((byte)1);
            Int(w, 501);            // trap id
            w.Write((byte)1);       // Coin
            w.Write((byte)2);       // room
            Short(w, 4);
            Short(w, 6);
            Int(w, 1200);           // gold
        });
        Reply(server, -101244, w =>
        {
            Int(w, 35);             // own score
            Short(w, 2);
            // Each row holds id, occupation, an unchecked int, level, name, today's dungeon level,
            // yesterday's rank, today's rank, score, gold to loot, message id and message count.
            // For 西门, rank 1 gives a score of 60 - 1 = 59.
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
        // Only the second reply's rows are awaited; the trap checks rely on the first reply having
        // been handled by then too.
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
