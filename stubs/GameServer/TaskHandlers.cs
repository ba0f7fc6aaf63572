// Stand-in for the game server's task handlers: accept a task, report its progress, hand it in for its reward; the level
// it raises and the modules that open with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class TaskHandlers
    {
        // The task rows the server checks (as the client's task table): id → {next id, level asked (0: none), exp, gold,
        // goods model, goods count}.
        private static readonly Dictionary<int, int[]> Rows = new Dictionary<int, int[]>
        {
            [1001] = new[] { 1002, 0, 200, 1000, 30001, 2 },
            [1002] = new[] { 0, 3, 500, 2000, 0, 0 },
            [2001] = new[] { 0, 0, 0, 500, 0, 0 },
        };

        private const int CanAccept = 0, Unfinished = 1, NoSubmit = 2, Finished = 3;

        // The client's occupation level table (occupation_level.json, copied beside the program): each occupation's stats by level.
        private static readonly List<LevelRow> Levels = JsonSerializer.Deserialize<LevelRows>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory,
            "occupation_level.json")), new JsonSerializerOptions { IncludeFields = true, PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            PropertyNameCaseInsensitive = true }).Datas;

        public class LevelRows { public List<LevelRow> Datas; }
        public class LevelRow : Occupation { public int OccupationId; }

        // The modules the stand-in holds back until a level (module id → level, as module_open.json); every other module
        // (ids below 100) is open from the start, as the jobs before these need them.
        private static readonly Dictionary<int, int> HeldModules = new Dictionary<int, int> { [37] = 2, [4] = 5 };

        // The liveness rows (the client's liveness.json): id → {done count, points}, and the boxes (as liveness_box.json):
        // box id → {points asked, gold, goods model, goods count}.
        private static readonly Dictionary<int, int[]> LivenessRows = World.Table("liveness.json").ToDictionary(l => l.GetProperty("id").GetInt32(),
            l => new[] { l.GetProperty("done_count").GetInt32(), l.GetProperty("add_activity").GetInt32() });
        private static readonly Dictionary<int, int[]> Boxes = new Dictionary<int, int[]> { [1] = new[] { 20, 500, 30001, 1 }, [2] = new[] { 60, 2000, 30001, 3 } };

        // The task targets, one after another: text, level asked, gold, goods model, goods count.
        private static readonly (string Text, int Level, int Gold, int Goods, int Count)[] Targets =
            { ("进入新迦德城", 1, 500, 30001, 2), ("等级达到3级", 3, 2000, 30001, 5) };

        // The novice tasks (the client's task_novice.json): id → {gold, diamonds} of the reward. Each is to do (1) until the
        // client marks it done (2, its reward waiting), then taken (3).
        private static readonly Dictionary<int, int[]> NoviceRows = World.Table("task_novice.json").ToDictionary(n => n.GetProperty("id").GetInt32(),
            n => new[] { n.GetProperty("add_gold").GetInt32(), n.GetProperty("add_diamond").GetInt32() });
        private const int NoviceToDo = 1, NoviceReward = 2, NoviceTaken = 3;

        // In the starting state: the task target (-100851); -100604: the day's buy counts (stamina, dice, vigor, gold: the
        // kinds of VipHandlers.DiamondBuy), the open modules, the liveness boxes taken and points, the role's element, the soul
        // forms' open columns and the guild's soul donations made (OtherData); the liveness rows' counts (-100841 b n,
        // n × {s id, b count}); the novice tasks' states (-100831 b n, n × {i id, b state}).
        public static void Start(Session s)
        {
            var novice = new Out(-100831).Byte(NoviceRows.Count);
            foreach (int id in NoviceRows.Keys)
            {
                novice.Int(id).Byte(s.Role.Novice.GetValueOrDefault(id, NoviceToDo));
            }
            s.Send(novice);
            s.Send(Target(s.Role));
            s.Send(OtherData(s));
            var rows = new Out(-100841).Byte(s.Role.LivenessDone.Count);
            foreach (KeyValuePair<int, int> row in s.Role.LivenessDone)
            {
                rows.Short(row.Key).Byte(row.Value);
            }
            s.Send(rows);
        }

        // -100604 as it stands now (at login, and again before a level-up's held module opens: the client shows a module's
        // unlock window only after one).
        private static Out OtherData(Session s)
        {
            Role role = s.Role;
            string open = string.Join(",", Enumerable.Range(1, 99).Where(id => !HeldModules.TryGetValue(id, out int level) || level <= role.Level));
            Dictionary<int, int> bought = role.DiamondBought;
            return new Out(-100604).Byte(bought.GetValueOrDefault(3)).Byte(bought.GetValueOrDefault(1)).Str(open)
                .Str(string.Join("#", role.LivenessBoxes)).Int(role.Liveness).Byte(bought.GetValueOrDefault(5))
                .Byte(role.Element).Byte(TurnedHandlers.Columns).Byte(bought.GetValueOrDefault(7))
                .Int(GuildHandlers.Of(s.World, role.Id)?.MercenDonated.GetValueOrDefault(role.Id) ?? 0);
        }

        // -100851: b 1 shown (0 when all are taken), str goods "model#count#-1;…", str short text, str text, b reward ready,
        // b 1 progress shown, i level asked, i level (no higher than asked).
        private static Out Target(Role role)
        {
            if (role.Target >= Targets.Length)
            {
                return new Out(-100851).Byte(0);
            }
            var t = Targets[role.Target];
            return new Out(-100851).Byte(1).Str(t.Goods + "#" + t.Count + "#-1;102#" + t.Gold + "#-1").Str(t.Text).Str(t.Text)
                .Byte(role.Level >= t.Level ? 1 : 0).Byte(1).Int(t.Level).Int(Math.Min(role.Level, t.Level));
        }

        // 100852: the target's gold and goods when its level is reached, -100852 (b 1) and then the next target, which
        // closes the window when none is left; else no answer.
        private static void TakeTarget(Session s)
        {
            Role role = s.Role;
            if (role.Target >= Targets.Length || role.Level < Targets[role.Target].Level)
            {
                return;
            }
            var t = Targets[role.Target++];
            role.Gold += t.Gold;
            s.Send(ShopHandlers.Money(role));
            BagHandlers.Give(s, t.Goods, t.Count);
            s.Send(new Out(-100852).Byte(1));
            s.Send(Target(role));
        }

        // 100843: b box id -> -100843 (b box id) and its gold and goods, once, when the points reach it; else no answer.
        private static void TakeBox(Session s, int id)
        {
            if (!Boxes.TryGetValue(id, out int[] box) || s.Role.Liveness < box[0] || s.Role.LivenessBoxes.Contains(id))
            {
                return;
            }
            s.Role.LivenessBoxes.Add(id);
            s.Role.Gold += box[1];
            s.Send(ShopHandlers.Money(s.Role));
            BagHandlers.Give(s, box[2], box[3]);
            s.Send(new Out(-100843).Byte(id));
        }

        // Exp raises the level while it reaches 100 × level², and the stats to the level's row: the level-up (-100601), the
        // skills the level opens (SkillHandlers.Open), each held module opening at the new level (-100604 first, then -100607),
        // the hero's stats, level and exp after a level-up (-100401, Properties), else the exp alone, and the task target its
        // level may have reached (-100851).
        public static void AddExp(Session s, int exp)
        {
            Role role = s.Role;
            int before = role.Level;
            role.Exp += exp;
            while (role.Exp >= 100 * role.Level * role.Level)
            {
                role.Exp -= 100 * role.Level * role.Level;
                role.Level++;
                LevelRow row = Levels.Find(x => x.OccupationId == role.Occupation && x.Level == role.Level);
                if (row != null)
                {
                    role.Stats = row;
                }
                s.Send(new Out(-100601).Int(role.Id).Int(role.Level).Long(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()).Long(0));
                SkillHandlers.Open(s);
                if (HeldModules.ContainsValue(role.Level))
                {
                    s.Send(OtherData(s));
                }
                foreach (KeyValuePair<int, int> module in HeldModules.Where(m => m.Value == role.Level))
                {
                    s.Send(new Out(-100607).Int(module.Key));
                }
            }
            s.Send(role.Level > before ? Properties(role) : new Out(-100401).Byte(1).Int(role.Id).Short(1).Int(101).Int(role.Exp));
            s.Send(Target(role));
        }

        // The hero's properties (at login and after a level-up): -100401 b 1, i id, s n × {i property, value}, the value as C100401
        // reads it, crit (11) a float, the others ints: hp (1 the most, 2 now), 9 attack, 10 defence, 11-14 the crits, 8 the
        // soul time, 17 power, 100 level, 101 exp, 105 the next level's exp.
        public static Out Properties(Role role)
        {
            Occupation st = role.Stats;
            return new Out(-100401).Byte(1).Int(role.Id).Short(13).Int(1).Int(st.Hp).Int(2).Int(st.Hp).Int(9).Int(st.Atk).Int(10).Int(st.Def).Int(11)
                .Float(st.Crt).Int(12).Int(st.CrtResistance).Int(13).Int(st.CrtMagnification).Int(14).Int(st.CrtMagnificationReduction)
                .Int(8).Int((int)st.TurnedTime).Int(17).Int(st.Power).Int(100).Int(role.Level).Int(101).Int(role.Exp).Int(105).Int(100 * role.Level * role.Level);
        }

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[100803] = (s, r) => Step(s, r.Short(), CanAccept, Unfinished);
            handlers[100804] = (s, r) => Step(s, r.Short(), Unfinished, NoSubmit);
            handlers[100805] = (s, r) => Step(s, r.Short(), NoSubmit, Finished);
            handlers[100843] = (s, r) => TakeBox(s, r.Byte());
            handlers[100852] = (s, r) => TakeTarget(s);
            handlers[100833] = (s, r) => Novice(s, r.Int(), NoviceToDo, NoviceReward);
            handlers[100832] = (s, r) => Novice(s, r.Int(), NoviceReward, NoviceTaken);
        }

        // 100833 (i id: the client marks a novice task done) and 100832 (i id: its reward asked): a novice task in the state
        // asked moves on, its reward giving the row's gold and diamonds (-100401); -100833 (i id, b state) sends the state.
        private static void Novice(Session s, int id, int from, int to)
        {
            if (!NoviceRows.TryGetValue(id, out int[] row))
            {
                return;
            }
            int state = s.Role.Novice.GetValueOrDefault(id, NoviceToDo);
            if (state == from)
            {
                s.Role.Novice[id] = state = to;
                if (to == NoviceTaken)
                {
                    s.Role.Gold += row[0];
                    s.Role.Diamond += row[1];
                    s.Send(ShopHandlers.Money(s.Role));
                }
            }
            s.Send(new Out(-100833).Int(id).Byte(state));
        }

        // A liveness row done once (1 a main task, 2 the world boss, 3 a mall buy, 4 the guild altar): below the row's done
        // count, its count (-100841 b 1, s id, b count) and the points it adds (-100608 i points).
        public static void Liveness(Session s, int id)
        {
            int done = s.Role.LivenessDone.GetValueOrDefault(id);
            if (!LivenessRows.TryGetValue(id, out int[] row) || done >= row[0])
            {
                return;
            }
            s.Role.LivenessDone[id] = ++done;
            s.Role.Liveness += row[1];
            s.Send(new Out(-100841).Byte(1).Short(id).Byte(done));
            s.Send(new Out(-100608).Int(s.Role.Liveness));
        }

        // The role's task {id, kind, state, progress} moves from one state to the next; one in another state, or a level
        // task below its level, stays as it is and is sent back unchanged. A finished task gives its gold, goods, exp, a main
        // task (kind 1) its liveness (row 1, Liveness), and the next one.
        private static void Step(Session s, int id, int from, int to)
        {
            int[] task = s.Role.Tasks.Find(t => t[0] == id);
            if (task == null || !Rows.TryGetValue(id, out int[] row))
            {
                return;
            }
            if (task[2] == from && (to != NoSubmit || s.Role.Level >= row[1]))
            {
                task[2] = to;
            }
            s.Send(new Out(-100802).Short(id).Byte(task[2]).Int(task[3]));
            if (task[2] != Finished || to != Finished)
            {
                return;
            }
            s.Role.Tasks.Remove(task);
            s.Role.Gold += row[3];
            s.Send(ShopHandlers.Money(s.Role));
            if (row[4] != 0)
            {
                BagHandlers.Give(s, row[4], row[5]);
            }
            AddExp(s, row[2]);
            if (task[1] == 1)
            {
                Liveness(s, 1);
            }
            if (row[0] != 0)
            {
                s.Role.Tasks.Add(new[] { row[0], task[1], CanAccept, 0 });
                s.Send(new Out(-100802).Short(row[0]).Byte(CanAccept).Int(0));
            }
        }
    }
}
