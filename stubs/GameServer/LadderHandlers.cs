// Stand-in for the game server's ladder handlers: the ranks of the roles that opened it, the challenge (another role's
// copy at the rank asked), its ready step that pays the vigor, the result that swaps the ranks on a win; the layout of
// mercenaries kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class LadderHandlers
    {
        const int Vigor = 10, Diamond = 20, Honor = 30, Integral = 10;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[102701] = (s, r) => List(s, 0);
            handlers[102705] = (s, r) => List(s, r.Byte());
            handlers[102702] = (s, r) => s.Send(Layout(s.Role));
            handlers[102703] = SaveLayout;
            handlers[102704] = Rival;
            handlers[102708] = Ready;
            handlers[102706] = Result;
            handlers[102707] = Log;
        }

        // -102702: b n × {b place, b form} the soul forms placed (none kept), b n × {b place, i mercenary id}.
        private static Out Layout(Role role)
        {
            var o = new Out(-102702).Byte(0).Byte(role.Layout.Count);
            role.Layout.ForEach(m => o.Byte(m[0]).Int(m[1]));
            return o;
        }

        // 102703: b n × {b place, i mercenary id}, b n × {b place, b form} → the role's own mercenaries kept as its layout,
        // -102703 (no fields).
        private static void SaveLayout(Session s, In r)
        {
            var layout = new List<int[]>();
            for (int i = r.Byte(); i > 0; i--)
            {
                layout.Add(new[] { r.Byte(), r.Int() });
            }
            s.Role.Layout = layout.Where(m => s.Role.Mercens.Any(x => x[0] == m[1])).ToList();
            s.Send(new Out(-102703));
        }

        // The ranks: every role the server holds, a new one at the bottom.
        private static int Rank(Session s)
        {
            List<int> ladder = s.World.Ladder;
            lock (ladder)
            {
                ladder.AddRange(s.World.Roles.OrderBy(o => o.CreateTime).Select(o => o.Id).Where(id => !ladder.Contains(id)).ToList());
                return ladder.IndexOf(s.Role.Id) + 1;
            }
        }

        private static Role At(Session s, int rank) => rank < 1 || rank > s.World.Ladder.Count ? null : s.World.Roles.FirstOrDefault(o => o.Id == s.World.Ladder[rank - 1]);

        // 102701 / 102705 (b page) -> the vigor (-100401), then -102701: b page, i own rank, i n ×
        // {i id, i rank, s name, b occupation, s level, i power, s avatar}: page 0 the five ranks up to its own, page p
        // ranks 5p-4 .. 5p.
        private static void List(Session s, int page)
        {
            int mine = Rank(s), first = page == 0 ? Math.Max(1, mine - 4) : page * 5 - 4;
            s.Send(ArenaHandlers.PvpVigor(s.Role));
            List<Role> shown = Enumerable.Range(first, 5).Select(rank => At(s, rank)).Where(o => o != null).ToList();
            Out reply = new Out(-102701).Byte(page).Int(mine).Int(shown.Count);
            foreach (Role o in shown)
            {
                reply.Int(o.Id).Int(s.World.Ladder.IndexOf(o.Id) + 1).Str(o.Name).Byte(o.Occupation).Short(o.Level).Int(o.Stats.Power).Str(o.Avatar);
            }
            s.Send(reply);
        }

        // 102704 (i rank) -> -102704: the copy of the role at that rank: i id, s name, b occupation, s level, s avatar,
        // s strengthen, s stones, b n × {b key, i value} (1 hp max, 2 hp, 9 attack, 10 defence), b element, b n × {i skill,
        // s level}, b stones, b turned forms, b n × {i table id, b star, s level, b halo, b halo level, str spells, b n ×
        // {b key, i value} (2 hp, 9 attack, 10 defence)} the mercenaries of its layout.
        private static void Rival(Session s, In r)
        {
            Role o = At(s, r.Int());
            if (o == null)
            {
                return;
            }
            Occupation st = o.Stats;
            string none = string.Join(",", o.Body.Select(i => ""));
            Out reply = new Out(-102704).Int(o.Id).Str(o.Name).Byte(o.Occupation).Short(o.Level).Str(o.Avatar)
                .Str(string.Join(",", o.Body.Select(i => "0"))).Str(none)
                .Byte(4).Byte(1).Int(st.Hp).Byte(2).Int(st.Hp).Byte(9).Int(st.Atk).Byte(10).Int(st.Def).Byte(o.Element);
            reply.Byte(o.Skills.Count);
            o.Skills.ForEach(k => reply.Int(k[0]).Short(k[1]));
            List<int[]> mercens = o.Layout.Select(m => o.Mercens.Find(x => x[0] == m[1])).ToList();
            reply.Byte(0).Byte(0).Byte(mercens.Count);
            foreach (int[] m in mercens)
            {
                Occupation grown = MercenHandlers.Grown(m);
                reply.Int(m[1]).Byte(m[3]).Short(m[6]).Byte(m[8]).Byte(m[9]).Str(MercenHandlers.Spells(o, m))
                    .Byte(3).Byte(2).Int(grown.Hp).Byte(9).Int(grown.Atk).Byte(10).Int(grown.Def);
            }
            s.Send(reply);
        }

        // 102708 (i rank): the challenge takes the vigor (-100401), -102708 lets the scene load (out of the city); refused without it.
        private static void Ready(Session s, In r)
        {
            s.Role.LadderRival = At(s, r.Int())?.Id ?? 0;
            if (s.Role.Vigor < Vigor || s.Role.LadderRival == 0)
            {
                s.Refused(true, "精力值不足无法挑战其他玩家");
                return;
            }
            s.Role.Vigor -= Vigor;
            CityHandlers.Leave(s);
            s.Send(ArenaHandlers.PvpVigor(s.Role));
            s.Send(new Out(-102708));
        }

        // 102707 -> -102707: the latest three wins that took rank 1, newest first (b n × {s winner, s loser, l ms since 1970}), then
        // the role's own fights (b n × {b result: 0-2 its challenge lost, drawn, won, 3-5 a challenge to it lost, drawn,
        // won; s the other role, i its rank after: a challenge's new rank (0 unchanged), a challenged role's rank; l ms since 1970}).
        private static void Log(Session s, In r)
        {
            Func<long, string> name = id => s.World.Roles.FirstOrDefault(o => o.Id == id)?.Name ?? "";
            List<long[]> log = Enumerable.Reverse(s.World.LadderLog).ToList();
            List<long[]> top = log.Where(f => f[3] == 2 && f[4] == 1).Take(3).ToList();
            List<long[]> mine = log.Where(f => f[1] == s.Role.Id || f[2] == s.Role.Id).Take(255).ToList();
            Out reply = new Out(-102707).Byte(top.Count);
            top.ForEach(f => reply.Str(name(f[1])).Str(name(f[2])).Long(f[0]));
            reply.Byte(mine.Count);
            foreach (long[] f in mine)
            {
                bool challenged = f[1] == s.Role.Id;
                reply.Byte((int)(challenged ? f[3] : 5 - f[3])).Str(name(challenged ? f[2] : f[1])).Int((int)(challenged ? f[4] : f[5])).Long(f[0]);
            }
            s.Send(reply);
        }

        // 102706: s seed, b result (0 lost, 1 draw, 2 won) -> -102706: b result, i rank, i rank change, i diamonds, i honor,
        // i integral. A win over a better rank takes that rank; a win's integral is added to the title integral (-100401
        // property 19), its diamonds and honor are given (-100401).
        private static void Result(Session s, In r)
        {
            r.Short();
            int result = r.Byte(), before = Rank(s), after = before;
            List<int> ladder = s.World.Ladder;
            int theirs = ladder.IndexOf(s.Role.LadderRival) + 1;
            if (result == 2 && theirs > 0 && theirs < before)
            {
                ladder[theirs - 1] = s.Role.Id;
                ladder[before - 1] = s.Role.LadderRival;
                after = theirs;
            }
            s.World.LadderLog.Add(new[] { World.Now, s.Role.Id, s.Role.LadderRival, result, after != before ? after : 0, ladder.IndexOf(s.Role.LadderRival) + 1 });
            s.Role.LadderRival = 0;
            if (result == 2)
            {
                s.Role.Diamond += Diamond;
                s.Role.Honor += Honor;
                s.Role.TitleIntegral += Integral;
                s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(1).Int(19).Int(s.Role.TitleIntegral));
                s.Send(ShopHandlers.Money(s.Role));
            }
            s.Send(new Out(-102706).Byte(result).Int(after).Int(before - after).Int(result == 2 ? Diamond : 0).Int(result == 2 ? Honor : 0)
                .Int(result == 2 ? Integral : 0));
        }
    }
}
