// Stand-in for the game server's rift (时空裂隙): the list of rifts with their defenders, attackers and time left, a rift's
// players, defending one or attacking a defended one (into its scene; a team's leader brings its team, whose loading
// states each member's loading window lists), applying to join a rift's defenders (their leader agrees or refuses), the
// scene's time, crystals and buffs bought, the defenders' profit, and the fight's result when one side has left the
// scene (the side still in it wins; winning attackers become its defenders).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class RiftHandlers
    {
        // The time a rift stays open (ms); the crystal monster and its health.
        private const long Open = 30 * 60 * 1000;
        private const int Crystal = 1601, CrystalHp = 500;
        // The most defenders a rift holds; the seconds a group entering together has to load the scene.
        private const int Defenders = 3, LoadTime = 60;
        // The buffs sold in the scene (space_cracks_buff), by buff id.
        private static readonly Dictionary<int, JsonElement> Buffs = World.Table("space_cracks_buff.json").ToDictionary(b => b.GetProperty("buff_id").GetInt32());

        // Roles entering a rift scene together: their ids, those that have loaded it (104013), when they entered (ms).
        public class Group
        {
            public List<int> Ids;
            public HashSet<int> Loaded = new HashSet<int>();
            public long At = World.Now;
        }

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[104001] = List;
            handlers[104007] = Detail;
            handlers[104002] = Defend;
            handlers[104005] = Attack;
            handlers[104013] = Ready;
            handlers[104008] = Profit;
            handlers[104003] = Apply;
            handlers[104009] = (s, r) => s.Send(Applicants(s));
            handlers[104004] = Answer;
            handlers[104012] = Clear;
            handlers[104014] = (s, r) => { if (s.World.RiftGroups.TryGetValue(s.Role.Id, out Group g)) s.Send(Loading(g)); };
            handlers[104020] = BuyBuff;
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
                o.Int(rift.Key).Byte(rift.Key).Byte(rift.Value.Count).Byte(s.World.RiftAttackers[rift.Key].Count).Long(Left(s.World));
            }
            s.Send(o);
        }

        // The ms left of the rifts' time, counted from their opening; when it ends they open again.
        private static long Left(World w)
        {
            return Open - (World.Now - w.RiftOpened) % Open;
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

        // 104002: i rift -> the role, with its team when it leads one, defends it: -104002 as in Enter.
        private static void Defend(Session s, In r)
        {
            int id = r.Int();
            List<int> ids = Party(s);
            foreach (int member in ids)
            {
                s.World.Rifts[id].Add(member);
                s.World.RiftSince[member] = World.Now;
            }
            Enter(s.World, ids, id);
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
            List<int> ids = Party(s);
            s.World.RiftAttackers[id].AddRange(ids);
            Enter(s.World, ids, id);
        }

        // The members of the team the role leads, else the role alone.
        private static List<int> Party(Session s)
        {
            Team team = s.World.Teams.FirstOrDefault(t => t.Members[0] == s.Role.Id);
            return team == null ? new List<int> { s.Role.Id } : new List<int>(team.Members);
        }

        // Into the rift's scene together: -104002 f x, y, z where the hero comes in, b 1 alone / 2 with teammates,
        // b difficulty.
        private static void Enter(World w, List<int> ids, int id)
        {
            var group = new Group { Ids = ids };
            foreach (Session o in w.Sessions.Where(o => o.Role != null && ids.Contains(o.Role.Id)))
            {
                w.InRift[o.Role.Id] = id;
                w.RiftGroups[o.Role.Id] = group;
                CityHandlers.Leave(o);
                o.Send(new Out(-104002).Float(0).Float(0).Float(0).Byte(ids.Count > 1 ? 2 : 1).Byte(id));
            }
        }

        // -104014 b n × (i id, bo loaded), i seconds left to load: the group's loading states.
        private static Out Loading(Group g)
        {
            Out o = new Out(-104014).Byte(g.Ids.Count);
            g.Ids.ForEach(id => o.Int(id).Byte(g.Loaded.Contains(id) ? 1 : 0));
            return o.Int(Math.Max(0, LoadTime - (int)((World.Now - g.At) / 1000)));
        }

        // 104013: b roles entering together -> -104017 l seconds left, b n × (i monster, i id, i hp, f x, y, z) the crystals;
        // while attackers are in, everyone in the scene gets the two sides (-104007), then the result if one side is absent.
        // A group entering together gets its loading states (-104014) as each member is ready.
        private static void Ready(Session s, In r)
        {
            int id = s.World.InRift[s.Role.Id];
            Group group = s.World.RiftGroups[s.Role.Id];
            group.Loaded.Add(s.Role.Id);
            if (group.Ids.Count > 1)
            {
                s.World.Sessions.Where(o => o.Role != null && group.Ids.Contains(o.Role.Id)).ToList().ForEach(o => o.Send(Loading(group)));
            }
            s.Send(new Out(-104017).Long(Left(s.World) / 1000).Byte(2).Int(Crystal).Int(Crystal * 10 + 1).Int(CrystalHp).Float(-3).Float(0).Float(3)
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

        // 104003: i rift -> the role applies to join its defenders: -104003 (nothing) to their leader (the first), who lists
        // the applicants (104009); refused when the rift is full or attacked.
        private static void Apply(Session s, In r)
        {
            int id = r.Int();
            World w = s.World;
            if (w.Rifts[id].Count == 0 || s.Refused(w.Rifts[id].Count >= Defenders, "没有空余防守位置")
                || s.Refused(w.RiftAttackers[id].Count > 0, "裂隙处于挑战状态，无法申请防守"))
            {
                return;
            }
            if (!w.RiftApplicants[id].Contains(s.Role.Id))
            {
                w.RiftApplicants[id].Add(s.Role.Id);
            }
            w.Sessions.Where(o => o.Role != null && o.Role.Id == w.Rifts[id][0]).ToList().ForEach(o => o.Send(new Out(-104003)));
        }

        // The rift whose defenders the role leads (0 none).
        private static int Led(Session s)
        {
            return s.World.Rifts.FirstOrDefault(p => p.Value.Count > 0 && p.Value[0] == s.Role.Id).Key;
        }

        // -104009 b n × (i id, h level, b occupation, s name, i power): the applicants to the rift the role leads.
        private static Out Applicants(Session s)
        {
            World w = s.World;
            List<int> ids = w.RiftApplicants.GetValueOrDefault(Led(s)) ?? new List<int>();
            Out o = new Out(-104009).Byte(ids.Count);
            foreach (Role a in ids.Select(x => w.Roles.First(p => p.Id == x)))
            {
                o.Int(a.Id).Short(a.Level).Byte(a.Occupation).Str(a.Name).Int(a.Stats.Power);
            }
            return o;
        }

        // 104004: b 0 agreed / 1 refused, i applicant -> -104004 i applicant (off the leader's list); agreed, it joins the
        // defenders and the scene (refused when the rift is full).
        private static void Answer(Session s, In r)
        {
            int agreed = r.Byte(), applicant = r.Int(), id = Led(s);
            World w = s.World;
            if (id == 0 || !w.RiftApplicants[id].Remove(applicant))
            {
                return;
            }
            s.Send(new Out(-104004).Int(applicant));
            if (agreed == 0 && !s.Refused(w.Rifts[id].Count >= Defenders, "没有空余防守位置"))
            {
                w.Rifts[id].Add(applicant);
                w.RiftSince[applicant] = World.Now;
                Enter(w, new List<int> { applicant }, id);
            }
        }

        // 104012: the leader's applicants cleared; the list (-104009) now empty.
        private static void Clear(Session s, In r)
        {
            s.World.RiftApplicants.GetValueOrDefault(Led(s))?.Clear();
            s.Send(Applicants(s));
        }

        // 104020: i buff id -> its price taken in gold (currency_type 0) or diamonds (1) (-100401), and the buff put on the
        // hero: -101401 b 1 (a role), i role, i buff, b level 1, s params ("": the table's; the rift's buffs are time_type 0,
        // with no duration field). Refused short of the money.
        private static void BuyBuff(Session s, In r)
        {
            int id = r.Int();
            if (!Buffs.TryGetValue(id, out JsonElement buff))
            {
                return;
            }
            int price = buff.GetProperty("currency_num").GetInt32();
            bool gold = buff.GetProperty("currency_type").GetInt32() == 0;
            if (s.Refused(gold ? s.Role.Gold < price : s.Role.Diamond < price, gold ? "金币不足" : "钻石不足"))
            {
                return;
            }
            if (gold)
            {
                s.Role.Gold -= price;
            }
            else
            {
                s.Role.Diamond -= price;
            }
            s.Send(ShopHandlers.Money(s.Role));
            s.Send(new Out(-101401).Byte(1).Int(s.Role.Id).Int(id).Byte(1).Str(""));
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
