// Stand-in for the game server's main-city handlers: the heartbeat, who is in the city and sees whom, moves in the city.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class CityHandlers
    {
        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[102000] = Heartbeat;
            handlers[100010] = View;
            handlers[100202] = Move;
        }

        private static void Heartbeat(Session s, In r)
        {
            s.Send(new Out(-102000));
        }

        // 100010: b 2 when the client has entered the city, 1 when it goes into a dungeon.
        private static void View(Session s, In r)
        {
            if (r.Byte() == 2)
            {
                Enter(s);
            }
            else
            {
                Leave(s);
            }
        }

        // 100202: f x, y, z, stored; the others in the city see the role go there.
        private static void Move(Session s, In r)
        {
            s.Role.Position = new[] { r.Float(), r.Float(), r.Float() };
            foreach (Session other in Others(s))
            {
                other.Send(new Out(-100202).Int(s.Role.Id).Float(s.Role.Position[0]).Float(s.Role.Position[1]).Float(s.Role.Position[2]));
            }
        }

        // The others in the city see the role come in, and it sees them.
        public static void Enter(Session s)
        {
            s.Role.InWorldBoss = false;
            if (s.InCity)
            {
                return;
            }
            foreach (Session other in Others(s))
            {
                other.Send(Sight(s.World, s.Role));
                s.Send(Sight(s.World, other.Role));
            }
            s.InCity = true;
        }

        // Out of the city (a dungeon, or the connection dropped): the others see the role go.
        public static void Leave(Session s)
        {
            if (!s.InCity)
            {
                return;
            }
            s.InCity = false;
            foreach (Session other in Others(s))
            {
                other.Send(new Out(-100102).Byte(1).Int(s.Role.Id));
            }
        }

        private static IEnumerable<Session> Others(Session s)
        {
            return s.World.Sessions.Where(o => o != s && o.InCity).ToList();
        }

        // -100101: i id, str name, s level, b occupation, f x, y, z, i hp max, i hp, f speed, str avatar, b vip, str stones,
        // str strengthen, b in an instance, b has a mercenary, i title, str guild, sb element
        private static Out Sight(World w, Role role)
        {
            return new Out(-100101).Int(role.Id).Str(role.Name).Short(role.Level).Byte(role.Occupation).Float(role.Position[0])
                .Float(role.Position[1]).Float(role.Position[2]).Int(role.Stats.Hp).Int(role.Stats.Hp).Float(role.Stats.MoveSpeed)
                .Str(role.Avatar).Byte(0).Str(role.Stones).Str(role.Strengthen).Byte(0).Byte(0).Int(role.ShownTitle)
                .Str(GuildHandlers.Of(w, role.Id)?.Name ?? "").Byte(role.Element);
        }
    }
}
