// Stand-in for the game server's world boss (泰坦远征): its day's data, entering its scene, the boss brought in, the hurt
// batches taken off its health, the hurt ranking and the result when it falls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class WorldBossHandlers
    {
        // The boss (monster id, also its id in the scene), its health, where the hero and the boss stand, the entries a
        // day, and the gold and the drops ("id:n#...") for taking part.
        private const int Boss = 7004, BossHp = 300, Entries = 1, Gold = 500;
        private const string Drops = "30001:1";
        private static readonly float[] Born = { 0, 0, 0 }, BossAt = { 0, 0, 1.5f };

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[102902] = Info;
            handlers[102901] = Enter;
            // In the guild boss's scene (炼狱秘境) the same requests go to GuildHandlers.
            handlers[100904] = (s, r) => { if (s.Role.InGuildBoss) GuildHandlers.BossReady(s, r); else Ready(s, r); };
            handlers[100920] = handlers[100921] = (s, r) => { if (s.Role.InGuildBoss) GuildHandlers.BossHurt(s, r); else Hurt(s, r); };
        }

        private static int Left(Role role)
        {
            long day = World.Now / 86400000;
            if (role.BossDay != day)
            {
                role.BossDay = day;
                role.BossEntries = 0;
            }
            return Entries - role.BossEntries;
        }

        // 102902 -> i today's boss, i tomorrow's, i entries left, i buys left, str drops "id:n#...", i diamonds for a buy.
        private static void Info(Session s, In r)
        {
            s.Send(new Out(-102902).Int(Boss).Int(Boss).Int(Left(s.Role)).Int(0).Str(Drops).Int(0));
        }

        // 102901 -> f x, y, z where the hero is born in the boss scene, to the role and to the team it leads, as the rift's
        // leader brings its team; each one's entry (a challenge) counts liveness row 2. Refused when the day's entries are used.
        private static void Enter(Session s, In r)
        {
            if (Left(s.Role) <= 0)
            {
                s.Refused(true, "今日进入次数已用完");
                return;
            }
            Team team = s.World.Teams.FirstOrDefault(t => t.Members[0] == s.Role.Id);
            List<int> ids = team == null ? new List<int> { s.Role.Id } : team.Members;
            foreach (Session o in s.World.Sessions.Where(o => o.Role != null && ids.Contains(o.Role.Id)).ToList())
            {
                Left(o.Role);
                o.Role.BossEntries++;
                CityHandlers.Leave(o);
                o.Send(new Out(-102901).Float(Born[0]).Float(Born[1]).Float(Born[2]));
                Info(o, r);
                TaskHandlers.Liveness(o, 2);
            }
        }

        // The gold for taking part, times the multiplier of the role's team's size (world_boss_add_radion_one .. three).
        private static int Reward(World w, Role role)
        {
            int size = w.Teams.FirstOrDefault(t => t.Members.Contains(role.Id))?.Members.Count ?? 1;
            string[] names = { "world_boss_add_radion_one", "world_boss_add_radion_two", "world_boss_add_radion_three" };
            return (int)Math.Round(Gold * float.Parse(w.Data.GameParams[names[Math.Min(size, 3) - 1]], System.Globalization.CultureInfo.InvariantCulture));
        }

        // 100904: i instance (1 the world boss) -> -102601 the boss, up again at full health if it had fallen: i id,
        // i monster id, b dead, f x, y, z, i max hp, i hp, s level.
        private static void Ready(Session s, In r)
        {
            if (r.Int() == 1)
            {
                s.Role.InWorldBoss = true;
                if (s.World.BossHp <= 0)
                {
                    s.World.BossHp = BossHp;
                    s.World.BossHurt.Clear();
                }
                s.Send(new Out(-102601).Int(Boss).Int(Boss).Byte(0).Float(BossAt[0]).Float(BossAt[1]).Float(BossAt[2])
                    .Int(BossHp).Int(s.World.BossHp).Short(10));
            }
        }

        // 100920 (the hero's) / 100921 (its mercenary's): b n x (i spell, b targets x (b type, i target, b hits)). Each hit on
        // the boss takes the role's attack off its health -> -100920 b 1 x (i id, b type, i hp), -101340 the ranking:
        // i total, b n x (i hurt, str name, s rank), both to each role in the boss's scene; when it falls, -102904 the result:
        // bo won, i n x (str name, b occ, i level, i hurt, f hurt %, bo last blow, i exp, i gold, i n x
        // (i item, i count)), each role that hurt it paid its gold (times its team's multiplier) and given the drops, and
        // sent the result.
        private static void Hurt(Session s, In r)
        {
            int hurt = 0;
            for (int spells = r.Byte(); spells > 0; spells--)
            {
                r.Int();
                for (int targets = r.Byte(); targets > 0; targets--)
                {
                    r.Byte();
                    int target = r.Int();
                    int hits = r.Byte();
                    hurt += target == Boss ? hits * s.Role.Stats.Atk : 0;
                }
            }
            World w = s.World;
            if (hurt == 0 || w.BossHp <= 0)
            {
                return;
            }
            hurt = Math.Min(hurt, w.BossHp);
            w.BossHp -= hurt;
            w.BossHurt.TryGetValue(s.Role.Id, out int before);
            w.BossHurt[s.Role.Id] = before + hurt;
            var scene = w.Sessions.Where(o => o.Role != null && o.Role.InWorldBoss).ToList();
            scene.ForEach(o => o.Send(new Out(-100920).Byte(1).Int(Boss).Byte(2).Int(w.BossHp)));
            var ranking = w.BossHurt.OrderByDescending(p => p.Value).Select(p => (role: w.Roles.First(x => x.Id == p.Key), hurt: p.Value)).ToList();
            int total = ranking.Sum(p => p.hurt);
            var top = new Out(-101340).Int(total).Byte(ranking.Count);
            for (int i = 0; i < ranking.Count; i++)
            {
                top.Int(ranking[i].hurt).Str(ranking[i].role.Name).Short(i + 1);
            }
            scene.ForEach(o => o.Send(top));
            if (w.BossHp == 0)
            {
                var result = new Out(-102904).Byte(1).Int(ranking.Count);
                List<int[]> drops = VipHandlers.Items(Drops.Replace(':', '|'));
                foreach (var (role, done) in ranking)
                {
                    int gold = Reward(w, role);
                    role.Gold += gold;
                    result.Str(role.Name).Byte(role.Occupation).Int(role.Level).Int(done).Float(done * 100f / total)
                        .Byte(role == s.Role ? 1 : 0).Int(0).Int(gold).Int(drops.Count);
                    drops.ForEach(d => result.Int(d[0]).Int(d[1]));
                }
                w.Sessions.Where(o => o.Role != null && w.BossHurt.ContainsKey(o.Role.Id)).ToList()
                    .ForEach(o => { drops.ForEach(d => BagHandlers.Give(o, d[0], d[1])); o.Send(result); });
            }
        }
    }
}
