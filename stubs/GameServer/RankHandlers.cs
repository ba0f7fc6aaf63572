// Stand-in for the game server's ranking lists (the roles it holds, by level or power) and the role's titles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class RankHandlers
    {
        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[102301] = Ranking;
            handlers[103501] = SetTitle;
            handlers[103503] = (s, r) => s.Send(new Out(-103503).Int(0));
        }

        // 102301: b type. -102301: b type, i own rank (0 none), b n × {i id, b occupation, b rank, str name, i value}; the
        // level (1) and power (2) lists hold every role, the others none.
        private static void Ranking(Session s, In r)
        {
            byte type = r.Byte();
            List<Role> roles = (type == 1 ? s.World.Roles.OrderByDescending(o => o.Level) : type == 2 ? s.World.Roles.OrderByDescending(o => o.Stats.Power)
                : Enumerable.Empty<Role>()).Take(255).ToList();
            Out reply = new Out(-102301).Byte(type).Int(roles.IndexOf(s.Role) + 1).Byte(roles.Count);
            for (int i = 0; i < roles.Count; i++)
            {
                reply.Int(roles[i].Id).Byte(roles[i].Occupation).Byte(i + 1).Str(roles[i].Name).Int(type == 1 ? roles[i].Level : roles[i].Stats.Power);
            }
            s.Send(reply);
        }

        // -103501: i title taking stats, i title shown, i n × {i title id, i minutes left (0 for ever)}
        public static void Titles(Session s)
        {
            Out reply = new Out(-103501).Int(s.Role.Title).Int(s.Role.ShownTitle).Int(s.Role.Titles.Count);
            s.Role.Titles.ForEach(id => reply.Int(id).Int(0));
            s.Send(reply);
        }

        // 103501: i title id, b shown (else stats), b put on (else off). A title the role does not hold is not answered.
        private static void SetTitle(Session s, In r)
        {
            int id = r.Int();
            bool show = r.Byte() == 1, use = r.Byte() == 1;
            if (!s.Role.Titles.Contains(id))
            {
                Console.WriteLine("[" + s.Id + "] title " + id + ": not held");
                return;
            }
            if (show)
            {
                s.Role.ShownTitle = use ? id : 0;
            }
            else
            {
                s.Role.Title = use ? id : 0;
            }
            Titles(s);
        }
    }
}
