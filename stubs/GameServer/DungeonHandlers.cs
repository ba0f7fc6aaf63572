// Stand-in for the game server's mercenary dungeon (佣兵地牢) handlers: its level, placing, moving and taking out mercenaries,
// upgrading, gathering, the output and score rankings, matching, finding a role by name and attacking.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class DungeonHandlers
    {
        // A placed mercenary earns its row's output1 a quarter hour up to its output1_max, as the client reads
        // dungeon_mercen_output (the windows show output1 × 4 / 小时): the row whose min_power..max_power holds its power
        // (MercenHandlers.Power, as the mercenary list gives it). A level costs Cost[level] gold; two free matches a day
        // (count_diamond's dungeon_match_diamond).
        private const int FreeMatches = 2;
        private static readonly (int Min, int Max, int Output, int Cap)[] Outputs = World.Table("dungeon_mercen_output.json")
            .Select(o => (o.GetProperty("min_power").GetInt32(), o.GetProperty("max_power").GetInt32(),
                o.GetProperty("output1").GetInt32(), o.GetProperty("output1_max").GetInt32())).ToArray();
        // The diamond chests (佣兵地牢-产出随机钻石; no table gives them): while the dungeon earns (a placed mercenary short of
        // its output1_max) and no chest waits, the heartbeat brings one ChestEvery ms after the last and pushes the count
        // (-101246); a chest holds ChestDiamonds diamonds.
        private const int ChestEvery = 10000, ChestDiamonds = 10;
        private static readonly int[] Cost = { 0, 0, 300, 300, 5000 };
        private static int battles;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101222] = Upgrade;
            handlers[101223] = GatherModel;
            handlers[101225] = Attack;
            handlers[101226] = Award;
            handlers[101227] = Kill;
            handlers[101242] = Message;
            handlers[101228] = Match;
            handlers[101229] = Move;
            handlers[101230] = BattleData;
            handlers[101231] = OutputSort;
            handlers[101235] = Search;
            handlers[101237] = Deploy;
            handlers[101238] = Remove;
            handlers[101240] = GatherRoom;
            handlers[101241] = GatherAll;
            handlers[101244] = ScoreList;
            handlers[101245] = TakeChest;
            // The heartbeat brings the chests; the own dungeon's load (100010 b 1, sent by it alone) clears the client's taken ones.
            Action<Session, In> heartbeat = handlers[102000], view = handlers[100010];
            handlers[102000] = (s, r) => { heartbeat(s, r); Chest(s); };
            handlers[100010] = (s, r) => { view(s, r); if (!s.InCity) { s.Send(Chests(s.Role)); } };
        }

        // At login: -101232 b dungeon level, i power, i idle coins; then each open room's gold box and the traps placed (-101224
        // b n × {i trap id, b type (1 Coin), b room, s h, s v, i gold}), a box in its room's corner (rooms 1 and 2:
        // dungeon_model.open_room_count); then the chests waiting, if any.
        public static void Start(Session s)
        {
            s.Send(new Out(-101232).Byte(s.Role.DungeonLevel).Int(s.Role.Stats.Power).Int(0));
            var traps = s.Role.DungeonModels.Where(m => m[0] == 1).ToList();
            var o = new Out(-101224).Byte(2 + traps.Count).Int(1).Byte(1).Byte(1).Short(0).Short(0).Int(0).Int(2).Byte(1).Byte(2).Short(0).Short(0).Int(0);
            traps.ForEach(m => o.Int((int)m[1]).Byte((int)m[6]).Byte((int)m[2]).Short((int)m[3]).Short((int)m[4]).Int(0));
            s.Send(o);
            Out chests = Chests(s.Role);
            if (s.Role.DungeonChests > 0)
            {
                s.Send(chests);
            }
        }

        // The chests as the client holds them once it has cleared its taken ones (at login, at its dungeon's load): those
        // waiting, -101246 b their count.
        private static Out Chests(Role role)
        {
            role.DungeonChests -= role.DungeonChestsTaken;
            role.DungeonChestsTaken = 0;
            return new Out(-101246).Byte(role.DungeonChests);
        }

        // At a heartbeat while the dungeon earns and no chest waits, a chest ChestEvery ms after the last (or after the dungeon
        // began to earn, or the last chest was taken): -101246 b the count the client holds (those taken since its dungeon's
        // load stay in it).
        private static void Chest(Session s)
        {
            Role role = s.Role;
            if (role == null)
            {
                return;
            }
            if (!role.DungeonModels.Any(m => Gold(role, m) < Row(role, m).Cap) || role.DungeonChests > role.DungeonChestsTaken)
            {
                role.DungeonChestAt = World.Now;
            }
            else if (World.Now - role.DungeonChestAt >= ChestEvery)
            {
                role.DungeonChestAt = World.Now;
                s.Send(new Out(-101246).Byte(++role.DungeonChests));
            }
        }

        // 101245 (a chest tapped) -> its diamonds (-100401), -101245; refused when none waits.
        private static void TakeChest(Session s, In r)
        {
            Role role = s.Role;
            if (s.Refused(role.DungeonChestsTaken >= role.DungeonChests, "暂无钻石宝箱"))
            {
                return;
            }
            role.DungeonChestsTaken++;
            role.Diamond += ChestDiamonds;
            s.Send(ShopHandlers.Money(role));
            s.Send(new Out(-101245));
        }

        // A model's output row: a mercenary's by its power; none (no gold) for a trap.
        private static (int Min, int Max, int Output, int Cap) Row(Role role, long[] m)
        {
            int[] mercen = m[0] == 0 ? role.Mercens.Find(x => x[0] == m[1]) : null;
            return mercen == null ? default : Outputs.FirstOrDefault(o => o.Min <= MercenHandlers.Power(mercen) && MercenHandlers.Power(mercen) <= o.Max);
        }

        // What a model earned since m[5]: its row's output1 a quarter hour (900000 ms), up to its output1_max.
        private static int Gold(Role role, long[] m)
        {
            var row = Row(role, m);
            return (int)Math.Min(row.Cap, (World.Now - m[5]) * row.Output / 900000);
        }

        // A mercenary's place as the login's mercenary list gives it: b 1, b room, s h, s v, i gold when placed; else b 0.
        internal static Out Placed(Out o, Role role, int id)
        {
            long[] m = role.DungeonModels.Find(x => x[0] == 0 && x[1] == id);
            return m == null ? o.Byte(0) : o.Byte(1).Byte((int)m[2]).Short((int)m[3]).Short((int)m[4]).Int(Gold(role, m));
        }

        // 101230 -> -101230 b n × its reports {i id, b 0 attack 1 defence, i other role, b occupation, str name, b 1 won, i gold,
        // i gold to loot, s level, i power, b dungeon level, b label left, b message id, i messages (its impression)}, then what
        // each placed mercenary earned (-101234 b n × {i id, i gold}).
        private static void BattleData(Session s, In r)
        {
            var o = new Out(-101230).Byte(s.Role.DungeonReports.Count);
            foreach (int[] b in s.Role.DungeonReports)
            {
                Role other = s.World.Roles.First(x => x.Id == b[2]);
                Impression(o.Int(b[0]).Byte(b[1]).Int(other.Id).Byte(other.Occupation).Str(other.Name).Byte(b[3]).Int(b[4])
                    .Int(Loot(other)).Short(other.Level).Int(other.Stats.Power).Byte(other.DungeonLevel).Byte(b[5]), other);
            }
            s.Send(o);
            Output(s);
        }

        private static void Output(Session s)
        {
            var mercens = s.Role.DungeonModels.Where(m => m[0] == 0).ToList();
            var o = new Out(-101234).Byte(mercens.Count);
            mercens.ForEach(m => o.Int((int)m[1]).Int(Gold(s.Role, m)));
            s.Send(o);
        }

        // 101222 -> the gold paid (-100401) and -101222 b the new level; refused at the top level or short of gold.
        private static void Upgrade(Session s, In r)
        {
            Role role = s.Role;
            if (s.Refused(role.DungeonLevel + 1 >= Cost.Length, "地牢已达最高等级") || s.Refused(role.Gold < Cost[role.DungeonLevel + 1], "金币不足"))
            {
                return;
            }
            role.Gold -= Cost[++role.DungeonLevel];
            s.Send(ShopHandlers.Money(role));
            s.Send(new Out(-101222).Byte(role.DungeonLevel));
        }

        // 101237: b type, b room, s h, s v, then a mercenary's i id (a trap's b type) -> -101237 the same, a trap with its own id
        // (after the gold boxes' 1 and 2) and its type after it; refused for a mercenary it does not have or has placed.
        private static void Deploy(Session s, In r)
        {
            int type = r.Byte(), room = r.Byte(), h = r.Short(), v = r.Short();
            int id = type == 0 ? r.Int() : r.Byte(), trap = id;
            if (s.Refused(type == 0 && (!s.Role.Mercens.Any(m => m[0] == id) || s.Role.DungeonModels.Any(m => m[0] == 0 && m[1] == id)), "该佣兵无法布置"))
            {
                return;
            }
            if (type == 1)
            {
                id = (int)s.Role.DungeonModels.Where(m => m[0] == 1).Select(m => m[1]).DefaultIfEmpty(2).Max() + 1;
            }
            s.Role.DungeonModels.Add(type == 0 ? new long[] { type, id, room, h, v, World.Now } : new long[] { type, id, room, h, v, World.Now, trap });
            var o = new Out(-101237).Byte(type).Byte(room).Short(h).Short(v).Int(id);
            s.Send(type == 0 ? o : o.Byte(trap));
        }

        // 101241 -> what every placed model earned paid (-100401), their gold back to 0 (-101234), -101241 b n × b room;
        // refused when nothing has been earned.
        private static void GatherAll(Session s, In r)
        {
            Role role = s.Role;
            if (!Gather(s, role.DungeonModels))
            {
                return;
            }
            Output(s);
            var rooms = role.DungeonModels.Select(m => (int)m[2]).Distinct().ToList();
            var o = new Out(-101241).Byte(rooms.Count);
            rooms.ForEach(room => o.Byte(room));
            s.Send(o);
        }

        // 101240: b room -> what the room's models earned paid (-100401), -101240 the room; refused when they earned nothing.
        private static void GatherRoom(Session s, In r)
        {
            int room = r.Byte();
            if (Gather(s, s.Role.DungeonModels.Where(m => m[2] == room).ToList()))
            {
                s.Send(new Out(-101240).Byte(room));
            }
        }

        // 101223: b type, i id -> what that model earned paid (-100401), -101223 the same; refused when it earned nothing.
        private static void GatherModel(Session s, In r)
        {
            int type = r.Byte(), id = r.Int();
            if (Gather(s, s.Role.DungeonModels.Where(m => m[0] == type && m[1] == id).ToList()))
            {
                s.Send(new Out(-101223).Byte(type).Int(id));
            }
        }

        // What the models earned paid (-100401), their output started again; false (refused) when they earned nothing.
        private static bool Gather(Session s, List<long[]> models)
        {
            int gold = models.Sum(m => Gold(s.Role, m));
            if (s.Refused(gold == 0, "暂无可收获的金币"))
            {
                return false;
            }
            s.Role.Gold += gold;
            models.ForEach(m => m[5] = World.Now);
            s.Send(ShopHandlers.Money(s.Role));
            return true;
        }

        // 101229: b type, s h, s v, i id -> the model at that cell of its room, -101229 the same; refused for one not placed.
        private static void Move(Session s, In r)
        {
            int type = r.Byte(), h = r.Short(), v = r.Short(), id = r.Int();
            long[] m = s.Role.DungeonModels.Find(x => x[0] == type && x[1] == id);
            if (s.Refused(m == null, "该佣兵未布置"))
            {
                return;
            }
            m[3] = h;
            m[4] = v;
            s.Send(new Out(-101229).Byte(type).Short(h).Short(v).Int(id));
        }

        // 101238: b type, i id -> the model taken out of its room (what it earned goes with it), -101238 the same; refused for
        // one not placed.
        private static void Remove(Session s, In r)
        {
            int type = r.Byte(), id = r.Int();
            if (s.Refused(s.Role.DungeonModels.RemoveAll(m => m[0] == type && m[1] == id) == 0, "该佣兵未布置"))
            {
                return;
            }
            s.Send(new Out(-101238).Byte(type).Int(id));
        }

        // 101228 -> -101228 the next other role in turn: i id (-1 none), str name, s level, b dungeon level, i power, i gold to
        // loot, b occupation, b message id, i messages, then b matches today; refused past the free matches.
        private static void Match(Session s, In r)
        {
            Role role = s.Role;
            var others = s.World.Roles.Where(o => o != role).ToList();
            if (s.Refused(role.DungeonMatches >= FreeMatches, "今日匹配次数已用完"))
            {
                return;
            }
            Role other = others.Count == 0 ? null : others[role.DungeonMatches++ % others.Count];
            var o = other == null ? new Out(-101228).Int(-1).Str("").Short(0).Byte(0).Int(0).Int(0).Byte(0).Byte(0).Int(0) : Rival(new Out(-101228), other);
            s.Send(o.Byte(role.DungeonMatches));
        }

        // A role as a match gives it: i id, str name, s level, b dungeon level, i power, i gold to loot (what its mercenaries
        // earned and what its two rooms' gold boxes give, each a tenth of the gold the one before left, as Kill takes them),
        // b occupation, b message id, i messages (its impression).
        private static Out Rival(Out o, Role other)
        {
            return Impression(o.Int(other.Id).Str(other.Name).Short(other.Level).Byte(other.DungeonLevel).Int(other.Stats.Power)
                .Int(Loot(other)).Byte(other.Occupation), other);
        }

        // A role's gold to loot, as a match, the rankings and the reports give it: what its mercenaries earned and its two gold boxes.
        private static int Loot(Role other)
        {
            long box1 = other.Gold / 10, box2 = (other.Gold - box1) / 10;
            return other.DungeonModels.Sum(m => Gold(other, m)) + (int)(box1 + box2);
        }

        // A role's impression: the label given to it most (the labels on its defences' reports) and how many times, b label
        // (0 none), i count.
        private static Out Impression(Out o, Role role)
        {
            var most = role.DungeonReports.Where(b => b[1] == 1 && b[5] != 0).GroupBy(b => b[5]).OrderByDescending(g => g.Count()).FirstOrDefault();
            return o.Byte(most?.Key ?? 0).Int(most?.Count() ?? 0);
        }

        // 101235: str name -> -101235 the other role of that name as a match gives it (without the matches); refused when no
        // other role has it.
        private static void Search(Session s, In r)
        {
            string name = r.Str();
            Role other = s.World.Roles.FirstOrDefault(o => o != s.Role && o.Name == name);
            if (!s.Refused(other == null, "角色不存在"))
            {
                s.Send(Rival(new Out(-101235), other));
            }
        }

        // 101231: b dungeon level -> -101231 b level, s n × the roles at that level by the gold their dungeons hold, each {i id,
        // b occupation, i power, s level, str name, str guild, b dungeon level, s yesterday's place (as today's: none is kept),
        // s place, i output (that gold), i gold to loot, b message id, i messages (its impression)}.
        private static void OutputSort(Session s, In r)
        {
            int level = r.Byte();
            var ranked = s.World.Roles.Where(x => x.DungeonLevel == level).Select(x => (Role: x, Gold: x.DungeonModels.Sum(m => Gold(x, m))))
                .OrderByDescending(x => x.Gold).ToList();
            var o = new Out(-101231).Byte(level).Short(ranked.Count);
            for (int i = 0; i < ranked.Count; i++)
            {
                Role x = ranked[i].Role;
                o.Int(x.Id).Byte(x.Occupation).Int(x.Stats.Power).Short(x.Level).Str(x.Name)
                    .Str(s.World.Guilds.FirstOrDefault(g => g.Places.ContainsKey(x.Id))?.Name ?? "").Byte(level).Short(i + 1).Short(i + 1)
                    .Int(ranked[i].Gold).Int(Loot(x));
                Impression(o, x);
            }
            s.Send(o);
        }

        // A role's score: 5 an attack won, -3 a defence lost.
        private static int Score(Role role)
        {
            return role.DungeonReports.Sum(b => b[3] == 1 ? (b[1] == 0 ? 5 : -3) : 0);
        }

        // 101244 -> -101244 i its score, s n × the roles that fought in a dungeon by score, each {i id, b occupation, i power,
        // s level, str name, b dungeon level, s yesterday's place (as today's), s place, i score, i gold to loot, b message id,
        // i messages (its impression)}.
        private static void ScoreList(Session s, In r)
        {
            var roles = s.World.Roles.Where(x => x.DungeonReports.Count > 0).OrderByDescending(Score).ToList();
            var o = new Out(-101244).Int(Score(s.Role)).Short(roles.Count);
            for (int i = 0; i < roles.Count; i++)
            {
                Role x = roles[i];
                Impression(o.Int(x.Id).Byte(x.Occupation).Int(x.Stats.Power).Short(x.Level).Str(x.Name).Byte(x.DungeonLevel).Short(i + 1).Short(i + 1)
                    .Int(Score(x)).Int(Loot(x)), x);
            }
            s.Send(o);
        }

        // 101225: i role id, b attack type -> -101225 i id, b its dungeon level, b n × {b type, i id, b room, s h, s v, i gold,
        // a mercenary's i table id, b star, s level, b halo, b halo level, 7 × i stats (as the mercenary list's), str spells; a trap's b type}.
        // A role found by name or from a ranking (type 1) costs a 定位令 (9406), a revenge (2) a 复仇令 (9407); refused without it.
        private static void Attack(Session s, In r)
        {
            int id = r.Int(), type = r.Byte(), ticket = type == 1 ? 9406 : type == 2 ? 9407 : 0;
            Role other = s.World.Roles.FirstOrDefault(o => o.Id == id);
            Item item = s.Role.Bag.FirstOrDefault(i => i.Model == ticket);
            if (s.Refused(other == null, "找不到该玩家") || s.Refused(ticket != 0 && item == null, type == 1 ? "定位令不足！" : "复仇令不足！"))
            {
                return;
            }
            if (item != null)
            {
                BagHandlers.Take(s, item, 1);
            }
            s.Role.DungeonRival = id;
            s.Role.DungeonLoot = 0;
            var o = new Out(-101225).Int(other.Id).Byte(other.DungeonLevel).Byte(other.DungeonModels.Count + 2);
            foreach (long[] m in other.DungeonModels)
            {
                o.Byte((int)m[0]).Int((int)m[1]).Byte((int)m[2]).Short((int)m[3]).Short((int)m[4]).Int(Gold(other, m));
                int[] mercen = other.Mercens.Find(x => x[0] == m[1]);
                if (m[0] == 0)
                {
                    MercenHandlers.Stats(o.Int(mercen[1]).Byte(mercen[3]).Short(mercen[6]).Byte(mercen[8]).Byte(mercen[9]), mercen)
                        .Str((80000 + mercen[1]) + "|1");
                }
                else
                {
                    o.Byte((int)m[6]);
                }
            }
            // Each open room's gold box (trap id = room), as the defender's login sends them.
            s.Send(o.Byte(1).Int(1).Byte(1).Short(0).Short(0).Int(0).Byte(1).Byte(1).Int(2).Byte(2).Short(0).Short(0).Int(0).Byte(1));
        }

        // 101227: b type, i id of a model of the attacked role -> -101227 the same, i the gold looted: a mercenary's earned gold
        // (its output starts again), a gold box's tenth of the defender's gold; refused outside an attack.
        private static void Kill(Session s, In r)
        {
            int type = r.Byte(), id = r.Int();
            Role other = s.World.Roles.FirstOrDefault(o => o.Id == s.Role.DungeonRival);
            if (s.Refused(other == null, "不在地牢进攻中"))
            {
                return;
            }
            long[] m = other.DungeonModels.Find(x => x[0] == type && x[1] == id);
            int gold = m != null ? Gold(other, m) : type == 1 ? (int)(other.Gold / 10) : 0;
            if (m != null)
            {
                m[5] = World.Now;
            }
            else
            {
                other.Gold -= gold;
            }
            s.Role.DungeonLoot += gold;
            s.Send(new Out(-101227).Byte(type).Int(id).Int(gold));
        }

        // 101226: b result (1 won) -> the loot paid (-100401), -101226 b result, i report id; both roles keep the report.
        private static void Award(Session s, In r)
        {
            int won = r.Byte() == 1 ? 1 : 0;
            Role role = s.Role, other = s.World.Roles.FirstOrDefault(o => o.Id == role.DungeonRival);
            if (s.Refused(other == null, "不在地牢进攻中"))
            {
                return;
            }
            role.Gold += role.DungeonLoot;
            role.DungeonReports.Add(new[] { ++battles, 0, other.Id, won, role.DungeonLoot, 0 });
            other.DungeonReports.Add(new[] { battles, 1, role.Id, won, role.DungeonLoot, 0 });
            role.DungeonRival = 0;
            s.Send(ShopHandlers.Money(role));
            s.Send(new Out(-101226).Byte(won).Int(battles));
        }

        // 101242: i other role, i report id, b label -> the label kept on that report of both roles (no reply).
        private static void Message(Session s, In r)
        {
            int other = r.Int(), id = r.Int(), label = r.Byte();
            foreach (Role role in s.World.Roles.Where(x => x == s.Role || x.Id == other))
            {
                role.DungeonReports.Where(b => b[0] == id).ToList().ForEach(b => b[5] = label);
            }
        }
    }
}
