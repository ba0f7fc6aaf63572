// Stand-in for the game server's ranking lists (the roles it holds by level or power, their mercenaries, the guilds, the
// trial's levels and the hunt kill) and the role's titles.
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

        // 102301: b type. -102301: b type, i own rank (0 none), b n × {i role id, b occupation, b rank, str name, the type's
        // fields}: level (1) and power (2) i value, every role; mercenary (3) i table id, i star, i power, i level, every
        // role's mercenaries by power; guild (4) i icon, str guild, i grade, str leader, the guilds by grade and exp, each under
        // its leader; the trial's three levels (5-7) s best wave, the roles that cleared one there; hunt kill (8) s level,
        // i kills, i hunt integral, the roles that played it. The own rank is the role's first row (its guild's for 4).
        private static void Ranking(Session s, In r)
        {
            byte type = r.Byte();
            IEnumerable<Role> all = s.World.Roles;
            int Kills(Role o) => o.HuntRecords.Sum(h => h.Rows[0].Kills);
            (Role, Action<Out>, bool) Row(Role o, Action<Out> fields) => (o, fields, o == s.Role);
            List<(Role Role, Action<Out> Fields, bool Own)> roles = (type switch
            {
                1 => all.OrderByDescending(o => o.Level).Select(o => Row(o, x => x.Int(o.Level))),
                2 => all.OrderByDescending(o => o.Stats.Power).Select(o => Row(o, x => x.Int(o.Stats.Power))),
                3 => all.SelectMany(o => o.Mercens.Select(m => (o, m))).OrderByDescending(x => MercenHandlers.Power(x.m))
                    .Select(x => Row(x.o, o => o.Int(x.m[1]).Int(x.m[3]).Int(MercenHandlers.Power(x.m)).Int(x.m[6]))),
                4 => s.World.Guilds.OrderByDescending(g => g.Grade).ThenByDescending(g => g.Exp)
                    .Select(g => (g, leader: all.First(o => o.Id == g.Places.OrderBy(p => p.Value).First().Key)))
                    .Select(x => (x.leader, (Action<Out>)(o => o.Int(x.g.Icon).Str(x.g.Name).Int(x.g.Grade).Str(x.leader.Name)),
                        x.g.Places.ContainsKey(s.Role.Id))),
                >= 5 and <= 7 => all.Where(o => o.TrialBest[type - 5] > 0).OrderByDescending(o => o.TrialBest[type - 5])
                    .Select(o => Row(o, x => x.Short(o.TrialBest[type - 5]))),
                8 => all.Where(o => o.HuntRecords.Count > 0).OrderByDescending(Kills)
                    .Select(o => Row(o, x => x.Short(o.Level).Int(Kills(o)).Int(HuntKillHandlers.HuntIntegral * Kills(o)))),
                _ => Enumerable.Empty<(Role, Action<Out>, bool)>()
            }).Take(255).ToList();
            Out reply = new Out(-102301).Byte(type).Int(roles.FindIndex(o => o.Own) + 1).Byte(roles.Count);
            for (int i = 0; i < roles.Count; i++)
            {
                roles[i].Fields(reply.Int(roles[i].Role.Id).Byte(roles[i].Role.Occupation).Byte(i + 1).Str(roles[i].Role.Name));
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
