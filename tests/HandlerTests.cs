/*
 * Tests the client's reply handlers: a server on the loopback address sends a reply with a command
 * number and a body, and the test pumps the game until the handler's effect shows, then checks the
 * state it filled. Each test connects in the constructor and hangs up in Dispose. Body lays out
 * the reply's fields, and Reply sends them and waits. Level trigger events are called directly,
 * with a callback that counts successes. Each test clears the singleton managers it filled, since
 * those instances are shared by every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

/// <summary>
/// Replies, each sent by a server on 127.0.0.1 and read by its
/// registered handler; and the level events.
/// </summary>
public class HandlerTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the operating system choose a free port, so tests never collide on a fixed one.
    /// </summary>
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly Socket server;

    public HandlerTests()
    {
        server = NetTests.Connect(listener);
    }

    // The server hangs up and the session's threads end before the next test connects, as in NetTests.
    public void Dispose()
    {
        NetTests.HangUp(server, listener);
    }

    // Big-endian fields, as the client reads them.
    private sealed class Body
    {
        public readonly MemoryStream Bytes = new MemoryStream();
        /// <summary>
        /// Writes the low size bytes of v, most significant first: S(0x1234) writes 0x12 then 0x34.
        /// The byte cast keeps only the low 8 bits, so B(0xFF) writes the single byte 0xFF.
        /// </summary>
        private void Put(long v, int size) { for (int i = size - 1; i >= 0; i--) Bytes.WriteByte((byte)(v >> (8 * i))); }
        public Body B(int v) { Put(v, 1); return this; }
        public Body S(int v) { Put(v, 2); return this; }
        public Body I(int v) { Put(v, 4); return this; }
        public Body L(long v) { Put(v, 8); return this; }
        /// <summary>
        /// The 2-byte prefix is the UTF-8 byte count, not the character count: "阿狸" is 6 bytes, and
        /// an empty string writes only the prefix 0x0000.
        /// </summary>
        public Body Str(string s) { byte[] b = Encoding.UTF8.GetBytes(s); S(b.Length); Bytes.Write(b, 0, b.Length); return this; }
    }

    private void Reply(int cmd, Body fields, Func<bool> done)
    {
        NetTests.Reply(server, cmd, w => w.Write(fields.Bytes.ToArray()));
        // The asserts run only after done holds, so the condition must test the last thing the
        // handler fills.
        TestGame.PumpUntil(done);
    }

    [Fact]
    public void FriendsInitFillsTheListsAndRequestTips()
    {
        var friends = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance();
        // The list is cleared first because the assert on it expects exactly {502}, and the
        // singleton may still hold ids from earlier.
        friends.makingFriendTipList.Clear();
        // The asserts read 3 and 2 as receive_sp and give_sp_count. Two tab blocks follow, each a
        // tab-style byte and a 2-byte count of 1.
        var b = new Body().B(3).B(2).B(2);
        b.B((int)HKFriendVo.Tab_Style.Friend).S(1)
            .I(501).B(2).Str("阿狸").S(35).B(4).I(12000).Str("星辰").B(3).B(0xFF).B(1).L(86400000L).B(0);
        b.B((int)HKFriendVo.Tab_Style.MakingFriends).S(1)
            .I(502).B(1).Str("小白").S(12).B(0).I(900).Str("").B(0).B(1).B(0).L(0).B(1);
        // The making-friends tab is the second block, so waiting on its dictionary means the
        // friend tab is already in.
        Reply(-103711, b, () => friends.makingFriendsDict.Count == 1);

        Assert.Equal(3, friends.receive_sp);
        Assert.Equal(2, friends.give_sp_count);
        HKFriendVo vo = friends.friendsDict[501];
        Assert.Equal((HKSpriteDefine.HKPlayerState)2, vo.player_job);
        Assert.Equal("阿狸", vo.player_name);
        Assert.Equal(35, vo.player_level);
        Assert.Equal(4, vo.player_vip_level);
        Assert.Equal(12000, vo.player_gs);
        Assert.Equal("星辰", vo.player_guild_name);
        Assert.Equal(3, vo.player_peerage_level);
        Assert.Equal(-1, vo.give_him_sp_limit);
        Assert.Equal(1, vo.receive_sp_count);
        // 86,400,000 ms is one day after the epoch, and the expected time of 08:00 on that day is
        // the eight-hour offset the client applies.
        Assert.Equal(new DateTime(1970, 1, 2, 8, 0, 0), vo.Date);
        Assert.False(vo.onLine);
        // Each record's last byte differs, 0 for 501 and 1 for 502, and the onLine asserts follow
        // it.
        Assert.True(friends.makingFriendsDict[502].onLine);
        Assert.Equal(new List<int> { 502 }, friends.makingFriendTipList);

        friends.ClearData();
        friends.makingFriendTipList.Clear();
    }

    [Fact]
    public void GuildCreateFillsTheGuildData()
    {
        var guild = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance();
        // The assert on guildAltarGetGift expects "1#3" to become the list {1, 3}.
        var b = new Body().I(77).B(3).B(4).Str("龙城").B(0).I(1500).B(2).Str("欢迎").B(5).Str("1#3").I(40);
        Reply(-102201, b, () => guild.guildId == 77);

        Assert.True(guild.IsHaveGuild());
        Assert.Equal(3, guild.grade);
        Assert.Equal(4, guild.icon);
        Assert.Equal("龙城", guild.guildName);
        Assert.Equal(0, guild.place);
        Assert.Equal(1500, guild.currExp);
        Assert.Equal(2, guild.guildWelfareGrade);
        Assert.Equal("欢迎", guild.guildNotice);
        Assert.Equal(5, guild.guildAltarMaxNum);
        Assert.Equal(new List<int> { 1, 3 }, guild.guildAltarGetGift);
        Assert.Equal(40, guild.altarGiftPorgress);

        guild.ResetGuildInfo();
    }

    [Fact]
    public void ActivityTabDataReplacesTheSingleTabRows()
    {
        var activity = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance();
        var b = new Body().B(1)
            .I(301).B(1).B(15).Str("登录").Str("每日登录").L(7).Str("累计登录").I(100).I(20).I(5).Str("1001|2|301")
            .Str("").B(1).Str("全天").B(2).Str("p1").Str("p2").L(3600).L(7).B(0);
        Reply(-103303, b, () => activity.SingleTabDataDict.ContainsKey(301));

        HKWelfareData row = activity.SingleTabDataDict[301];
        Assert.Equal(15, row.welfare_type);
        Assert.Equal("每日登录", row.activity_desc);
        Assert.Equal(7, row.value);
        Assert.Equal(20, row.add_diamond);
        Assert.Equal("全天", row.show_time);
        Assert.Equal(2, row.style);
        Assert.Equal("p2", row.pic2);
        Assert.Equal(3600, row.dueDate);
        Assert.True(row.canGetReward());
        // The reward string "1001|2|301" is expected to become the pair (1001, 2), stored under
        // activity 301.
        Assert.Equal(new KeyValuePair<int, int>(1001, 2), row.local_add_goods[301][0]);

        activity.SingleTabDataDict = new Dictionary<int, HKWelfareData>();
    }

    [Fact]
    public void LevelEventsChangeTheVariableAndTheTaskAndGoOn()
    {
        var values = HKGuanQiaPlay.Instance.GuanqiaValue;
        values["机关变量"] = 4;
        var tasks = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance();
        tasks.m_currentTaskId = 1203;
        int calls = 0;

        // The variable starts at 4 and "+" "3" must leave 7. Each callback adds 1 only when it
        // reports success, so calls == 2 means both triggers succeeded.
        new Trigger_E_LogicValue { Params = new List<string> { "机关变量", "+", "3" } }.Executed(null, ok => calls += ok ? 1 : 0);
        new Trigger_E_BanTask { Params = new List<string> { "1203" } }.Executed(null, ok => calls += ok ? 1 : 0);

        Assert.Equal(7, values["机关变量"]);
        // The trigger names task 1203, the current one, and the assert expects the current id
        // reset to 0.
        Assert.Equal(0, tasks.m_currentTaskId);
        Assert.Equal(2, calls);
        values.Clear();
    }

    // A level event hides a scene object by name; a later one shows it again.
    [Fact]
    public void LevelEventsHideASceneObjectAndShowItAgain()
    {
        var level = new UnityEngine.GameObject("Level");
        var door = new UnityEngine.GameObject("机关门");
        // The door sits under a parent named "Level", and each trigger finds the door only by its
        // name.
        door.transform.parent = level.transform;
        int calls = 0;

        new Trigger_T_ActiveObject { Params = new List<string> { "机关门", "false" } }.Executed(null, ok => calls += ok ? 1 : 0);
        Assert.False(door.activeSelf);
        new Trigger_T_ActiveObject { Params = new List<string> { "机关门", "true" } }.Executed(null, ok => calls += ok ? 1 : 0);

        Assert.True(door.activeSelf);
        Assert.Equal(2, calls);
        // Destroying the parent also destroys the door, so no object is left in the scene.
        UnityEngine.Object.DestroyImmediate(level);
    }

    // A full instance sync whose first record is an instance the client has no model of: the records after it are applied.
    [Fact]
    public void InstanceSyncAppliesTheRecordsAfterAnUnknownInstance()
    {
        var chapters = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance();
        TestGame.Offline(() =>
        {
            // The models are reloaded before the reply so that record 4001 can be matched, while
            // 9999 has no model.
            HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().ReLoadAllData();
            // The 2-byte count 2 announces two records: 9999 first, then 4001, whose fields the
            // asserts read as isPass and an enterNum of 2.
            var b = new Body().S(2).S(9999).B(1).B(0).B(0).B(0).B(0).S(4001).B(1).B(0).B(0).B(2).B(0);
            Reply(-101103, b, () => chapters.GetFuBenDatById(4001) != null);
        });

        Assert.True(chapters.GetFuBenDatById(4001).isPass);
        Assert.Equal(2, chapters.GetFuBenDatById(4001).enterNum);
        chapters.ClearData();
    }
}
