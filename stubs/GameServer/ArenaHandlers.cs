// Stand-in for the game server's 1v1 arena handlers: the record and vigor, matching against a copy of another role
// (sent as a robot), the fight's result with its score and honor (a draw at its time limit), cancelling, the ranking;
// a duel (切磋) invited in the city, fought against the other's copy in the same way.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GameServer
{
    public static class ArenaHandlers
    {
        const int Vigor = 3, WinScore = 20, Honor = 50;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101308] = Data;
            handlers[101301] = Match;
            handlers[101307] = (s, r) => s.Send(new Out(-101307).Byte(1));
            handlers[101303] = Ready;
            handlers[101304] = (s, r) => Result(s, r.Byte() == 2 ? 2 : 0);
            handlers[101310] = Ranking;
            handlers[101306] = Rune;
            handlers[101311] = Invite;
            handlers[101312] = Answer;
            // Back to the city (from the pause window) leaves the fight: its clock ends nothing.
            Action<Session, In> back = handlers[101105];
            handlers[101105] = (s, r) => { s.Role.FightAt = 0; back(s, r); };
        }

        // The role's PvP vigor, which the arena, the ladder, hunt-kill and LeiTai take: -100401 (20 current, 28 limit).
        public static Out PvpVigor(Role role) => new Out(-100401).Byte(1).Int(role.Id).Short(2).Int(20).Int(role.Vigor).Int(28).Int(role.MaxVigor);

        // 101308 -> -101308 (i wins, i losses, i draws) and the vigor.
        private static void Data(Session s, In r)
        {
            Role me = s.Role;
            s.Send(PvpVigor(me));
            s.Send(new Out(-101308).Int(me.PvpWins).Int(me.PvpLosses).Int(me.PvpDraws));
        }

        // 101301: the vigor is paid; -101301 (b 1), then the match: -101302 (i map, i x y z, s name, i power, s level,
        // b occupation, b matched). Without vigor or another role: -101301 (b 0) and a tip.
        private static void Match(Session s, In r)
        {
            Role me = s.Role, other = Opponent(s);
            string refused = me.Vigor < Vigor ? "精力值不足，无法进行匹配。" : other == null ? "没有可匹配的对手" : null;
            if (refused != null)
            {
                s.Refused(true, refused);
                s.Send(new Out(-101301).Byte(0));
                return;
            }
            me.Vigor -= Vigor;
            s.Send(PvpVigor(me));
            s.Send(new Out(-101301).Byte(1));
            Matched(s, other, true);
        }

        // -101302: the role's match against the other's copy: i map, i x y z, s name, i power, s level, b occupation,
        // b matched (else a duel, 切磋).
        private static void Matched(Session s, Role other, bool matched)
        {
            s.Role.PvpRival = other;
            s.Role.PvpSpar = !matched;
            s.Send(new Out(-101302).Int(1).Int(-3).Int(2).Int(35).Str(other.Name).Int(other.Stats.Power).Short(other.Level)
                .Byte(other.Occupation).Byte(matched ? 1 : 0));
        }

        // 101311: i role id. A duel's invite to that role in the city (-101311 i inviter, s name); refused when it is not there.
        private static void Invite(Session s, In r)
        {
            int id = r.Int();
            Session other = s.World.Sessions.FirstOrDefault(x => x.Role?.Id == id && x.InCity);
            if (!s.Refused(other == null, "对方不在主城，无法切磋"))
            {
                other.Send(new Out(-101311).Int(s.Role.Id).Str(s.Role.Name));
            }
        }

        // 101312: i inviter, b answer (0 agreed, 1 refused). Agreed: each fights the other's copy as in a match, without vigor
        // and uncounted; refused: the inviter is told.
        private static void Answer(Session s, In r)
        {
            int id = r.Int();
            bool agreed = r.Byte() == 0;
            Session inviter = s.World.Sessions.FirstOrDefault(x => x.Role?.Id == id);
            if (inviter != null && !inviter.Refused(!agreed, s.Role.Name + "拒绝了您的切磋邀请"))
            {
                Matched(inviter, s.Role, false);
                Matched(s, inviter.Role, false);
            }
        }

        // 101310 -> -101310: i own score, b n × {b rank, b rank at the last reckoning (none is kept: the same), s name,
        // b occupation, s level, i score, i wins, i draws, i losses}: the roles the server holds, by score.
        private static void Ranking(Session s, In r)
        {
            List<Role> roles = s.World.Roles.OrderByDescending(o => o.PvpScore).Take(255).ToList();
            Out reply = new Out(-101310).Int(s.Role.PvpScore).Byte(roles.Count);
            for (int i = 0; i < roles.Count; i++)
            {
                Role o = roles[i];
                reply.Byte(i + 1).Byte(i + 1).Str(o.Name).Byte(o.Occupation).Short(o.Level).Int(o.PvpScore).Int(o.PvpWins).Int(o.PvpDraws).Int(o.PvpLosses);
            }
            s.Send(reply);
        }

        // The latest other role: its copy is the opponent.
        private static Role Opponent(Session s) => s.World.Roles.Where(o => o.Id != s.Role.Id).OrderBy(o => o.CreateTime).LastOrDefault();

        // 101303 (the fight's scene loaded, out of the city) -> -101303: b 1 (a robot) and the copy of the role matched: name,
        // level, hp, avatar, speed, attack ... its place two steps ahead of the hero, its looks and occupation, not turned;
        // then the rune (神符) up at its place (-101305 b 1).
        private static void Ready(Session s, In r)
        {
            Role o = s.Role.PvpRival;
            Occupation st = o.Stats;
            CityHandlers.Leave(s);
            s.Send(new Out(-101303).Byte(1).Str(o.Name).Int(o.Level).Int(st.Hp).Str(o.Avatar).Float(st.MoveSpeed).Int(st.Atk).Int(st.Def)
                .Int(st.Crt).Int(st.CrtResistance).Int(st.CrtMagnification).Int(st.CrtMagnificationReduction).Float(0).Byte(o.Element)
                .Int(-3).Int(2).Int(33).Str(o.Avatar).Byte(o.Occupation).Byte(0).Byte(0).Str(""));
            s.Role.PvpRune = true;
            s.Send(new Out(-101305).Byte(1));
            Clock(s, () => Result(s, 1));
        }

        // 101306 (the hero reached the rune) -> -101306 b 1 eaten while it is up, then taken down (-101305 b 0); else b 0.
        private static void Rune(Session s, In r)
        {
            s.Send(new Out(-101306).Byte(s.Role.PvpRune ? 1 : 0));
            if (s.Role.PvpRune)
            {
                s.Role.PvpRune = false;
                s.Send(new Out(-101305).Byte(0));
            }
        }

        // 101304: b result (2 the robot died, 1 the hero died, else left); the clock's draw. -101304: b 2 won, 1 drawn, 0 lost,
        // s the role matched, b 0, i honor, i score won, i score now; a win's honor is given (-100401). A duel counts nothing.
        private static void Result(Session s, int result)
        {
            Role me = s.Role;
            bool won = result == 2 && !me.PvpSpar;
            me.FightAt = 0;
            if (won) { me.PvpWins++; me.PvpScore += WinScore; me.Honor += Honor; s.Send(ShopHandlers.Money(me)); }
            else if (!me.PvpSpar && result == 1) { me.PvpDraws++; } else if (!me.PvpSpar) { me.PvpLosses++; }
            s.Send(new Out(-101304).Byte(result).Str(me.PvpRival.Name).Byte(0).Int(won ? Honor : 0).Int(won ? WinScore : 0).Int(me.PvpScore));
        }

        // The fight's clock: at the time limit a fight that no death has ended ends as given (a draw).
        internal static void Clock(Session s, Action end)
        {
            Role me = s.Role;
            long at = me.FightAt = World.Now;
            Task.Delay(s.World.FightLimit).ContinueWith(t =>
            {
                lock (s.World)
                {
                    if (me.FightAt == at)
                    {
                        end();
                    }
                }
            });
        }
    }
}
