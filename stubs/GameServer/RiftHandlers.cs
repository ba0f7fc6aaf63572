// Stand-in for the game server's rift (时空裂隙): the list of rifts with their defenders and attackers, a rift's players,
// defending one or attacking a defended one (into its scene), the scene's time and crystals, the defenders' profit, and
// the fight's result when one side has left the scene (the side still in it wins; winning attackers become its defenders).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class RiftHandlers
    {
        // The time a rift stays open (ms); the crystal monster and its health.
        private const long Open = 30 * 60 * 1000;
        private const int Crystal = 1601, CrystalHp = 500;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[104001] = List;
            handlers[104007] = Detail;
            handlers[104002] = Defend;
            handlers[104005] = Attack;
            handlers[104013] = Ready;
            handlers[104008] = Profit;
            // The rift window shut: the list is pushed only on request here, so there is nothing to stop.
            handlers[104011] = (s, r) => { };
            // Back to the city from the rift scene: out of the scene first, which may end a fight.
            Action<Session, In> backToCity = handlers[101105];
            handlers[101105] = (s, r) => { Leave(s); backToCity(s, r); };
        }

        // 104001 -> -104001 b n × (i id, b difficulty, b defenders, b attackers, l ms left).
        private static void List(Session s, In r)
        {
            Out o = new Out(-104001).Byte(s.World.Rifts.Count);
            foreach (var rift in s.World.Rifts)
            {
                o.Int(rift.Key).Byte(rift.Key).Byte(rift.Value.Count).Byte(s.World.RiftAttackers[rift.Key].Count).Long(Open);
            }
            s.Send(o);
        }

        // 104007: i rift -> -104007 i rift, b n × (b occ, h level, s name, i power, i id) the defenders, the same for the attackers.
        private static void Detail(Session s, In r)
        {
            s.Send(Players(s.World, r.Int()));
        }

        private static Out Players(World w, int id)
        {
            Out o = new Out(-104007).Int(id);
            foreach (List<int> side in new[] { w.Rifts[id], w.RiftAttackers[id] })
            {
                o.Byte(side.Count);
                foreach (Role d in side.Select(x => w.Roles.First(p => p.Id == x)))
                {
                    o.Byte(d.Occupation).Short(d.Level).Str(d.Name).Int(d.Stats.Power).Int(d.Id);
                }
            }
            return o;
        }

        // 104002: i rift -> the role defends it: -104002 f x, y, z where the hero comes in, b 1 entering, b difficulty.
        private static void Defend(Session s, In r)
        {
            int id = r.Int();
            s.World.Rifts[id].Add(s.Role.Id);
            s.World.RiftSince[s.Role.Id] = World.Now;
            Enter(s, id);
        }

        // 104005: i rift -> the role attacks it (refused while nobody defends it or a fight is on): -104002 as above.
        private static void Attack(Session s, In r)
        {
            int id = r.Int();
            if (s.Refused(s.World.Rifts[id].Count == 0, "当前裂隙没有防守方，只能申请防守")
                || s.Refused(s.World.RiftAttackers[id].Count > 0, "裂隙处于挑战状态，无法申请防守"))
            {
                return;
            }
            s.World.RiftAttackers[id].Add(s.Role.Id);
            Enter(s, id);
        }

        private static void Enter(Session s, int id)
        {
            s.World.InRift[s.Role.Id] = id;
            CityHandlers.Leave(s);
            s.Send(new Out(-104002).Float(0).Float(0).Float(0).Byte(1).Byte(id));
        }

        // 104013: b roles entering together -> -104017 l seconds left, b n × (i monster, i id, i hp, f x, y, z) the crystals;
        // while attackers are in, everyone in the scene gets the two sides (-104007), then the result if one side is absent.
        private static void Ready(Session s, In r)
        {
            int id = s.World.InRift[s.Role.Id];
            s.Send(new Out(-104017).Long(Open / 1000).Byte(2).Int(Crystal).Int(Crystal * 10 + 1).Int(CrystalHp).Float(-3).Float(0).Float(3)
                .Int(Crystal).Int(Crystal * 10 + 2).Int(CrystalHp).Float(3).Float(0).Float(3));
            if (s.World.RiftAttackers[id].Count > 0)
            {
                InScene(s.World, id).ForEach(o => o.Send(Players(s.World, id)));
                Settle(s.World, id);
            }
        }

        // 104008 -> -104008 b n × (b occ, h level, s name, i power, b 1 × (b layer = difficulty, h minutes defended)): the
        // defenders of the role's rift.
        private static void Profit(Session s, In r)
        {
            World w = s.World;
            int id = w.Rifts.FirstOrDefault(p => p.Value.Contains(s.Role.Id)).Key;
            List<int> defenders = id == 0 ? new List<int>() : w.Rifts[id];
            Out o = new Out(-104008).Byte(defenders.Count);
            foreach (Role d in defenders.Select(x => w.Roles.First(p => p.Id == x)))
            {
                o.Byte(d.Occupation).Short(d.Level).Str(d.Name).Int(d.Stats.Power).Byte(1).Byte(id).Short((int)((World.Now - w.RiftSince[d.Id]) / 60000));
            }
            s.Send(o);
        }

        private static List<Session> InScene(World w, int id)
        {
            return w.Sessions.Where(o => o.Role != null && w.InRift.TryGetValue(o.Role.Id, out int at) && at == id).ToList();
        }

        // Out of the rift scene (back to the city, or the connection dropped): an attacker gives up its attack; a defender
        // keeps defending.
        public static void Leave(Session s)
        {
            if (s.Role == null || !s.World.InRift.Remove(s.Role.Id, out int id))
            {
                return;
            }
            bool attacked = s.World.RiftAttackers[id].Remove(s.Role.Id);
            if (attacked && s.World.RiftAttackers[id].Count == 0)
            {
                // -104010 b 1: defended.
                InScene(s.World, id).ForEach(o => o.Send(new Out(-104010).Byte(1)));
            }
            Settle(s.World, id);
        }

        // Attackers in the scene with none of the rift's defenders there: -104010 b 3 to them, and they defend it now.
        private static void Settle(World w, int id)
        {
            List<Session> here = InScene(w, id);
            if (w.RiftAttackers[id].Count == 0 || here.Any(o => w.Rifts[id].Contains(o.Role.Id)))
            {
                return;
            }
            w.Rifts[id].Clear();
            foreach (int attacker in w.RiftAttackers[id])
            {
                w.Rifts[id].Add(attacker);
                w.RiftSince[attacker] = World.Now;
            }
            w.RiftAttackers[id].Clear();
            here.ForEach(o => o.Send(new Out(-104010).Byte(3)));
        }
    }
}
