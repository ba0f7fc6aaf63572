// Stand-in for the game server's hunt-kill (巅峰擂台): the activity switched on at login, the role's rank counts and
// vigor, a match filled with three robots (one a room), the room A scene and the result when its guard falls, the
// role's past matches.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class HuntKillHandlers
    {
        // The vigor a match takes; the robots in rooms B-D; the result's honor and integral for each place from the last (the
        // first of four takes 4 ×), the hunt integral a kill.
        internal const int Vigor = 20, Robots = 3, Honor = 10, Integral = 3, HuntIntegral = 15;
        // A robot's occupation is one of the client's occupation_level table, its name made as the client makes a random
        // name (RandomHeroNameManager: a prefix or a name, then a name; name_prefix, name_boy), the tables copied beside the program.
        private static readonly int[] Jobs = World.Table("occupation_level.json").Select(r => r.GetProperty("occupation_id").GetInt32()).Distinct().ToArray();
        private static readonly string[] Prefixes = Names("name_prefix.json"), Boys = Names("name_boy.json");

        private static string[] Names(string file) => World.Table(file, "RECORDS").Select(r => r.GetProperty("name").GetString()).ToArray();

        private static string Pick(string[] names) => names[Random.Shared.Next(names.Length)];

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            // The activity (type 3) is pushed with the role's starting state.
            Action<Session, In> roleInfo = handlers[100006];
            handlers[100006] = (s, r) => { roleInfo(s, r); s.Send(new Out(-102503).Int(1).Byte(3).Int(0)); };
            handlers[101373] = MyRanking;
            handlers[101361] = Join;
            handlers[101362] = (s, r) => s.Send(new Out(-101362).Int(s.Role.Id));
            handlers[101363] = (s, r) => s.Send(new Out(-101364));
            handlers[101369] = Settle;
            handlers[101372] = Records;
        }

        // 101373 -> the vigor, then -101373: i × 5 (times ranked 1st .. 5th).
        private static void MyRanking(Session s, In r)
        {
            s.Send(ArenaHandlers.PvpVigor(s.Role));
            Out o = new Out(-101373);
            foreach (int n in s.Role.HuntRanks)
            {
                o.Int(n);
            }
            s.Send(o);
        }

        // 101361 (the client checks the vigor first; refused without it): the vigor is taken -> -101361 i seconds waited, b 1 × (i id, b occ, s name) the role; -101368 the robots
        // (b n × the same); -101363 f x, y, z where the hero starts, b n × (i id, b room, b robot): the role in room A.
        private static void Join(Session s, In r)
        {
            if (s.Refused(s.Role.Vigor < Vigor, "精力值不足" + Vigor + "点无法参加活动"))
            {
                return;
            }
            s.Role.Vigor -= Vigor;
            s.Send(ArenaHandlers.PvpVigor(s.Role));
            s.Send(new Out(-101361).Int(0).Byte(1).Int(s.Role.Id).Byte(s.Role.Occupation).Str(s.Role.Name));
            Out others = new Out(-101368).Byte(Robots);
            Out rooms = new Out(-101363).Float(0).Float(0).Float(-1.5f).Byte(Robots + 1).Int(s.Role.Id).Byte(1).Byte(0);
            s.Role.HuntRobots.Clear();
            for (int i = 0; i < Robots; i++)
            {
                s.Role.HuntRobots.Add((Jobs[Random.Shared.Next(Jobs.Length)], (Random.Shared.Next(2) == 0 ? Pick(Prefixes) : Pick(Boys)) + Pick(Boys)));
                others.Int(900001 + i).Byte(s.Role.HuntRobots[i].Job).Str(s.Role.HuntRobots[i].Name);
                rooms.Int(900001 + i).Byte(i + 2).Byte(1);
            }
            s.Send(others);
            s.Send(rooms);
            CityHandlers.Leave(s);
        }

        // 101369: b 1 the guard fell (first, a kill), 2 the hero died (behind the robots) -> -101366 b all dead, b rank, b kills,
        // i honor, i integral, i hunt integral; the rank counted for the role, the integral added to its title integral and the
        // honor to its honour (-100401 properties 19, 18); the match kept in its records, the robots in the other places.
        private static void Settle(Session s, In r)
        {
            bool won = r.Byte() == 1;
            int rank = won ? 1 : Robots + 1, kills = won ? 1 : 0, place = Robots + 2 - rank;
            s.Role.HuntRanks[rank - 1]++;
            s.Role.TitleIntegral += Integral * place;
            s.Role.Honor += Honor * place;
            var rows = s.Role.HuntRobots.Select((o, i) => (won ? i + 2 : i + 1, o.Job, o.Name, s.Role.Level, 0)).ToList();
            rows.Insert(0, (rank, s.Role.Occupation, s.Role.Name, s.Role.Level, kills));
            s.Role.HuntRecords.Add((World.Now, rows));
            s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(2).Int(19).Int(s.Role.TitleIntegral).Int(18).Int(s.Role.Honor));
            s.Send(new Out(-101366).Byte(won ? 0 : 1).Byte(rank).Byte(kills).Int(Honor * place).Int(Integral * place).Int(HuntIntegral * kills));
        }

        // 101372 -> -101372: the role's matches, b n × {b m × {b rank, b occupation, s name, s level, b kills, i honor,
        // i integral, i hunt integral, l when (ms since 1970)}}, each place's honor and integral as its result gave them.
        private static void Records(Session s, In r)
        {
            var records = s.Role.HuntRecords.TakeLast(255).ToList();
            Out o = new Out(-101372).Byte(records.Count);
            foreach (var record in records)
            {
                o.Byte(record.Rows.Count);
                foreach (var row in record.Rows)
                {
                    int place = Robots + 2 - row.Rank;
                    o.Byte(row.Rank).Byte(row.Job).Str(row.Name).Short(row.Level).Byte(row.Kills).Int(Honor * place).Int(Integral * place)
                        .Int(HuntIntegral * row.Kills).Long(record.Time);
                }
            }
            s.Send(o);
        }
    }
}
