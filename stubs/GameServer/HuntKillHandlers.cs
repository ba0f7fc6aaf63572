// Stand-in for the game server's hunt-kill (巅峰擂台): the activity switched on at login, the role's rank counts and
// vigor, a match filled with three robots (one a room), the room A scene and the result when its guard falls.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class HuntKillHandlers
    {
        // The vigor a match takes and its limit; the robots (id, occupation, name), in rooms B-D; the result's honor,
        // integral and hunt integral.
        private const int Vigor = 20, VigorLimit = 28, Honor = 40, Integral = 10, HuntIntegral = 15;
        private static readonly (int id, int job, string name)[] Robots = { (900001, 0, "铁骨"), (900002, 100, "夜枭"), (900003, 101, "沙蝎") };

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
        }

        // The vigor as -100401 (20 current, 28 limit).
        private static void SendVigor(Session s)
        {
            s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(2).Int(20).Int(s.Role.HuntVigor).Int(28).Int(VigorLimit));
        }

        // 101373 -> the vigor, then -101373: i × 5 (times ranked 1st .. 5th).
        private static void MyRanking(Session s, In r)
        {
            SendVigor(s);
            Out o = new Out(-101373);
            foreach (int n in s.Role.HuntRanks)
            {
                o.Int(n);
            }
            s.Send(o);
        }

        // 101361 (the client checks the vigor first): the vigor is taken -> -101361 i seconds waited, b 1 × (i id, b occ, s name) the role; -101368 the robots
        // (b n × the same); -101363 f x, y, z where the hero starts, b n × (i id, b room, b robot): the role in room A.
        private static void Join(Session s, In r)
        {
            s.Role.HuntVigor -= Vigor;
            SendVigor(s);
            s.Send(new Out(-101361).Int(0).Byte(1).Int(s.Role.Id).Byte(s.Role.Occupation).Str(s.Role.Name));
            Out others = new Out(-101368).Byte(Robots.Length);
            Out rooms = new Out(-101363).Float(0).Float(0).Float(-1.5f).Byte(Robots.Length + 1).Int(s.Role.Id).Byte(1).Byte(0);
            for (int i = 0; i < Robots.Length; i++)
            {
                others.Int(Robots[i].id).Byte(Robots[i].job).Str(Robots[i].name);
                rooms.Int(Robots[i].id).Byte(i + 2).Byte(1);
            }
            s.Send(others);
            s.Send(rooms);
            CityHandlers.Leave(s);
        }

        // 101369: b 1 the guard fell, 2 the hero died -> -101366 b all dead, b rank, b kills, i honor, i integral, i hunt
        // integral; a win counts as a first place.
        private static void Settle(Session s, In r)
        {
            bool won = r.Byte() == 1;
            if (won)
            {
                s.Role.HuntRanks[0]++;
            }
            s.Send(new Out(-101366).Byte(won ? 0 : 1).Byte(won ? 1 : 4).Byte(won ? 1 : 0).Int(Honor).Int(Integral).Int(won ? HuntIntegral : 0));
        }
    }
}
