// Stand-in for the game server's rift (时空裂隙): the list of rifts with their defenders, a rift's players, defending one
// (into its scene).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class RiftHandlers
    {
        // The time a rift stays open (ms).
        private const long Open = 30 * 60 * 1000;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[104001] = List;
            handlers[104007] = Detail;
            handlers[104002] = Defend;
        }

        // 104001 -> -104001 b n × (i id, b difficulty, b defenders, b attackers, l ms left).
        private static void List(Session s, In r)
        {
            Out o = new Out(-104001).Byte(s.World.Rifts.Count);
            foreach (var rift in s.World.Rifts)
            {
                o.Int(rift.Key).Byte(rift.Key).Byte(rift.Value.Count).Byte(0).Long(Open);
            }
            s.Send(o);
        }

        // 104007: i rift -> -104007 i rift, b n × (b occ, h level, s name, i power, i id) the defenders, b 0 attackers.
        private static void Detail(Session s, In r)
        {
            int id = r.Int();
            List<Role> defenders = s.World.Rifts.TryGetValue(id, out var ids) ? ids.Select(d => s.World.Roles.First(x => x.Id == d)).ToList() : new List<Role>();
            Out o = new Out(-104007).Int(id).Byte(defenders.Count);
            foreach (Role d in defenders)
            {
                o.Byte(d.Occupation).Short(d.Level).Str(d.Name).Int(0).Int(d.Id);
            }
            s.Send(o.Byte(0));
        }

        // 104002: i rift -> the role defends it: -104002 f x, y, z where the hero comes in, b 1 entering, b difficulty.
        private static void Defend(Session s, In r)
        {
            int id = r.Int();
            s.World.Rifts[id].Add(s.Role.Id);
            CityHandlers.Leave(s);
            s.Send(new Out(-104002).Float(0).Float(0).Float(0).Byte(1).Byte(id));
        }
    }
}
