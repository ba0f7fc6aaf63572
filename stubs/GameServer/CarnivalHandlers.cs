// Stand-in for the game server's carnival and daily tasks: the days since the role was made, the days' login tasks (daily
// tasks with a welfare day), the daily tasks counted as they are done, and their rewards, each taken once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class CarnivalHandlers
    {
        // The daily tasks (as task_daily.json's rows): id → {welfare day (0: a daily task, not the carnival's), logins (a daily
        // task: times done) asked, gold, diamonds, goods model, goods count}.
        private static readonly Dictionary<int, int[]> Rows = new Dictionary<int, int[]>
        {
            [9001] = new[] { 1, 1, 1000, 0, 0, 0 },
            [9002] = new[] { 1, 1, 0, 20, 30001, 2 },
            [9003] = new[] { 2, 1, 2000, 0, 0, 0 },
            [9004] = new[] { 2, 2, 0, 50, 30001, 5 },
            [9101] = new[] { 0, 1, 500, 0, 0, 0 },
        };

        // The daily task a mall buy counts.
        public const int MallBuy = 9101;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            // The daily tasks and the carnival day are pushed when the client has entered the city (its hero made, which the
            // client's daily list reads).
            Action<Session, In> view = handlers[100010];
            handlers[100010] = (s, r) =>
            {
                view(s, r);
                if (s.InCity)
                {
                    s.Send(Tasks(s.Role));
                    // -103304: b the carnival day, l validity (nothing reads it), b open, b n 3D models {i task id, str background,
                    // b type (1 a mercenary), str its id, f scale, str offset x#y#z}: each task shows the client's first mercenary.
                    string mercen = World.Table("mercen.json").First().GetProperty("id").ToString();
                    List<int> carnival = Rows.Keys.Where(id => Rows[id][0] != 0).ToList();
                    Out models = new Out(-103304).Byte(Today(s.Role)).Long(0).Byte(1).Byte(carnival.Count);
                    foreach (int id in carnival)
                    {
                        models.Int(id).Str("").Byte(1).Str(mercen).Float(1).Str("0#0#0");
                    }
                    s.Send(models);
                }
            };
            handlers[100825] = (s, r) => Take(s, r.Short());
        }

        // The carnival day: 1 on the day the role was made.
        private static int Today(Role role) =>
            (DateTime.Today - DateTimeOffset.FromUnixTimeMilliseconds(role.CreateTime).LocalDateTime.Date).Days + 1;

        // A task's progress: a daily task's times done; a carnival task's days logged in, from its day on.
        private static int Progress(Role role, int id) => Rows[id][0] == 0 ? role.Daily.GetValueOrDefault(id)
            : Rows[id][0] <= Today(role) ? Math.Min(Today(role), Rows[id][1]) : 0;

        // A daily task done once: below its count asked, its count (-100822 s id, i progress, b 0).
        public static void Count(Session s, int id)
        {
            int done = s.Role.Daily.GetValueOrDefault(id);
            if (done < Rows[id][1])
            {
                s.Role.Daily[id] = ++done;
                s.Send(new Out(-100822).Short(id).Int(done).Byte(0));
            }
        }

        // -100821: b n × {s id, i progress, b taken}.
        private static Out Tasks(Role role)
        {
            Out o = new Out(-100821).Byte(Rows.Count);
            foreach (KeyValuePair<int, int[]> row in Rows)
            {
                o.Short(row.Key).Int(Progress(role, row.Key)).Byte(role.CarnivalTaken.Contains(row.Key) ? 1 : 0);
            }
            return o;
        }

        // 100825: s task id -> its gold, diamonds and goods, and -100822 (s id, i progress, b 1), once, when its progress is full
        // (a carnival task's day come); else no answer.
        private static void Take(Session s, int id)
        {
            Role role = s.Role;
            if (!Rows.TryGetValue(id, out int[] row) || role.CarnivalTaken.Contains(id) || Progress(role, id) < row[1])
            {
                Console.WriteLine("[" + s.Id + "] carnival reward " + id + ": refused");
                return;
            }
            role.CarnivalTaken.Add(id);
            role.Gold += row[2];
            role.Diamond += row[3];
            s.Send(ShopHandlers.Money(role));
            if (row[4] != 0)
            {
                BagHandlers.Give(s, row[4], row[5]);
            }
            s.Send(new Out(-100822).Short(id).Int(Progress(role, id)).Byte(1));
        }
    }
}
