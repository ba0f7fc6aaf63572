// Stand-in for the game server's 擂台赛 (LeiTai): the invite pushed while the activity is open, joining for 20 vigor,
// the match against a copy of another role (sent as a robot), the fight's result (a draw at its time limit) and the
// activity's info and ranking.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class LeiTaiHandlers
    {
        private const int Vigor = 20, WinScore = 20, SecondsLeft = 3600;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            // While the activity is open (the world's LeiTai), a role is invited the first time it enters the city.
            Action<Session, In> view = handlers[100010];
            handlers[100010] = (s, r) => { view(s, r); if (s.InCity && s.World.LeiTai && !s.Role.LeiTaiInvited) Invite(s); };
            // 101303 enters the fight in both arenas: a joined role gets the LeiTai robot, others the 1v1 answer.
            Action<Session, In> ready = handlers[101303];
            handlers[101303] = (s, r) => { if (s.Role.LeiTaiFight) Ready(s); else ready(s, r); };
            handlers[101321] = Join;
            handlers[101326] = (s, r) => Result(s, r.Byte() == 2 ? 2 : 0);
            handlers[101325] = Info;
        }

        // -101321: the invite (no payload); the client asks whether to pay the vigor.
        private static void Invite(Session s)
        {
            s.Role.LeiTaiInvited = true;
            s.Send(new Out(-101321));
        }

        // 101321: the vigor is paid, -101326 (b 1), then the match -101322 (i seconds to wait, i x y z of the hero's door,
        // s name, i power, s level). Without the vigor: a tip and -101326 (b 0).
        private static void Join(Session s, In r)
        {
            Role me = s.Role;
            if (me.Vigor < Vigor)
            {
                s.Refused(true, "精力值不足");
                s.Send(new Out(-101326).Byte(0));
                return;
            }
            me.Vigor -= Vigor;
            s.Send(ArenaHandlers.PvpVigor(me));
            me.LeiTaiJoined = me.LeiTaiFight = true;
            Role o = me.LeiTaiRival = Opponent(s);
            s.Send(new Out(-101326).Byte(1));
            s.Send(new Out(-101322).Int(3).Int(-3).Int(2).Int(35).Str(o.Name).Int(o.Stats.Power).Short(o.Level));
        }

        // The latest other role (the role itself when it is alone): its copy is the opponent.
        private static Role Opponent(Session s) =>
            s.World.Roles.Where(o => o.Id != s.Role.Id).OrderBy(o => o.CreateTime).LastOrDefault() ?? s.Role;

        // 101303 (the fight's scene loaded, out of the city) -> -101323: b 1 (a robot), s name, i level, i hp, s guild, f speed,
        // i attack, defence, crit, crit resistance, crit multiple, its reduction, i x y z (two steps ahead of the hero), s avatar,
        // b occupation.
        private static void Ready(Session s)
        {
            Role o = s.Role.LeiTaiRival;
            Occupation st = o.Stats;
            CityHandlers.Leave(s);
            s.Send(new Out(-101323).Byte(1).Str(o.Name).Int(o.Level).Int(st.Hp).Str("").Float(st.MoveSpeed).Int(st.Atk).Int(st.Def)
                .Int(st.Crt).Int(st.CrtResistance).Int(st.CrtMagnification).Int(st.CrtMagnificationReduction)
                .Int(0).Int(0).Int(-2).Str(o.Avatar).Byte(o.Occupation));
            ArenaHandlers.Clock(s, () => Result(s, 1));
        }

        // 101326: b 2 the robot died, 1 the hero died; the clock's draw. -101324: b 2 won / 1 drawn / 0 lost, i the score now,
        // s the opponent the fight was started with.
        private static void Result(Session s, int result)
        {
            Role me = s.Role;
            bool won = result == 2;
            me.LeiTaiFight = false;
            me.FightAt = 0;
            if (won)
            {
                me.LeiTaiScore += WinScore;
            }
            s.Send(new Out(-101324).Byte(result).Int(me.LeiTaiScore).Str(me.LeiTaiRival.Name));
        }

        // 101325 -> -101325: b open, i seconds left, b joined, i score, i rank, i n × (s name, i score, i rank) of the roles
        // that joined, best first; then, the activity being open, the next invite.
        private static void Info(Session s, In r)
        {
            Role me = s.Role;
            List<Role> ranked = s.World.Roles.Where(o => o.LeiTaiJoined).OrderByDescending(o => o.LeiTaiScore).ToList();
            Out o = new Out(-101325).Byte(1).Int(SecondsLeft).Byte(me.LeiTaiJoined ? 1 : 0).Int(me.LeiTaiScore).Int(ranked.IndexOf(me) + 1)
                .Int(ranked.Count);
            for (int i = 0; i < ranked.Count; i++)
            {
                o.Str(ranked[i].Name).Int(ranked[i].LeiTaiScore).Int(i + 1);
            }
            s.Send(o);
            Invite(s);
        }
    }
}
