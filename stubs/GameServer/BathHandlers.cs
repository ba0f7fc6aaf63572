// Stand-in for the game server's bath of holy light (沐浴圣光) in the main city: the activity switched on at login, a role
// that stands in the light (its moves tell where) rewarded every few seconds, up to the day's limit.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class BathHandlers
    {
        // The light's place in the city (the level's FX_Evn_Shenguang) and how near counts as in it; a reward's gold, the
        // time between two rewards, the day's limit.
        private static readonly float[] Light = { 283.5f, 103.1218f, 215f };
        private const float Near = 12f;
        private const int Gold = 100, Every = 2000, Limit = 2;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            // The activity is pushed with the role's starting state; moves and heartbeats are watched.
            Action<Session, In> roleInfo = handlers[100006], move = handlers[100202], heartbeat = handlers[102000];
            handlers[100006] = (s, r) => { roleInfo(s, r); s.Send(new Out(-102503).Int(1).Byte(2).Int(0)); };
            handlers[100202] = (s, r) => { move(s, r); Moved(s); };
            handlers[102000] = (s, r) => { heartbeat(s, r); Reward(s); };
        }

        // -102504: b 1 into the light, 0 out of it; -102505 the rewards so far and the limit as it comes in.
        private static void Moved(Session s)
        {
            float dx = s.Role.Position[0] - Light[0], dz = s.Role.Position[2] - Light[2];
            bool inside = s.InCity && s.Role.Level >= int.Parse(s.World.Data.GameParams["bathHolyLightLevel"]) && dx * dx + dz * dz < Near * Near;
            if (inside != s.Role.InBath)
            {
                s.Role.InBath = inside;
                s.Role.BathAt = World.Now;
                s.Send(new Out(-102504).Byte(inside ? 1 : 0));
                if (inside)
                {
                    s.Send(new Out(-102505).Byte(s.Role.BathCount).Byte(Limit));
                }
            }
        }

        // While in the light, a reward every few seconds until the limit; past it nothing more is given.
        private static void Reward(Session s)
        {
            if (s.Role == null || !s.Role.InBath || s.Role.BathCount >= Limit || World.Now - s.Role.BathAt < Every)
            {
                return;
            }
            s.Role.BathAt = World.Now;
            s.Role.BathCount++;
            s.Role.Gold += Gold;
            s.Send(ShopHandlers.Money(s.Role));
            s.Send(new Out(-102505).Byte(s.Role.BathCount).Byte(Limit));
        }
    }
}
