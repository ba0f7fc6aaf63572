// Stand-in for the game server's friends handlers: the game parameters and the lists pushed at login, a tab's list,
// asking by name or id, accepting or refusing, deleting, suggested players, and friends seeing a role go on or off line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class FriendHandlers
    {
        const int FriendTab = 1, ForbiddenTab = 2, RequestTab = 3;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[103701] = Tab;
            handlers[103702] = Ask;
            handlers[103703] = Answer;
            handlers[103705] = Delete;
            handlers[103709] = Suggest;
        }

        // At login: -100011 s n × {str name, str value} (HKGameParam's fields), -103711 b stamina to collect, b gives left,
        // b k × a tab's block; the friends on line see the role come on.
        public static void Start(Session s)
        {
            var param = new Out(-100011).Short(s.World.Data.GameParams.Count);
            foreach (var p in s.World.Data.GameParams)
            {
                param.Str(p.Key).Str(p.Value);
            }
            s.Send(param);
            var lists = new Out(-103711).Byte(0).Byte(0).Byte(3);
            for (int tab = FriendTab; tab <= RequestTab; tab++)
            {
                Block(lists, s.World, s.Role, tab);
            }
            s.Send(lists);
            Online(s, 1);
        }

        // The connection dropped: its friends see it go off line.
        public static void Leave(Session s)
        {
            if (s.Role != null)
            {
                s.Role.LastSeen = World.Now;
                Online(s, 0);
            }
        }

        // 103701: b tab → -103701, the tab's block.
        private static void Tab(Session s, In r)
        {
            s.Send(Block(new Out(-103701), s.World, s.Role, r.Byte()));
        }

        // 103702: b 1 by name / 0 by id, b n, n names or ids. The player asked sees the request.
        private static void Ask(Session s, In r)
        {
            foreach (Role target in Targets(s.World, r))
            {
                if (target == null)
                {
                    // -40000: b 1 a tip, b direction, i -9999 the text given, i 1, str text
                    s.Refused(true, "该玩家不存在");
                }
                else if (target != s.Role && !s.Role.Friends.Contains(target.Id) && !target.FriendRequests.Contains(s.Role.Id)
                    && !target.Forbidden.Contains(s.Role.Id))
                {
                    target.FriendRequests.Add(s.Role.Id);
                    Push(s.World, target, Change(s.World, RequestTab, 1, s.Role));
                }
            }
        }

        // 103703: b 1 accept / 0 refuse, b n, n ids of players who asked. Accepted, each is in the other's friends.
        private static void Answer(Session s, In r)
        {
            bool accept = r.Byte() == 1;
            for (int n = r.Byte(); n > 0; n--)
            {
                Role other = Find(s.World, r.Int());
                if (other == null || !s.Role.FriendRequests.Remove(other.Id))
                {
                    continue;
                }
                s.Send(Change(s.World, RequestTab, 0, other));
                if (accept && !s.Role.Friends.Contains(other.Id))
                {
                    s.Role.Friends.Add(other.Id);
                    other.Friends.Add(s.Role.Id);
                    s.Send(Change(s.World, FriendTab, 1, other));
                    Push(s.World, other, Change(s.World, FriendTab, 1, s.Role));
                }
            }
        }

        // 103705: b 1 by name / 0 by id, b n, n names or ids: out of each other's friends.
        private static void Delete(Session s, In r)
        {
            foreach (Role other in Targets(s.World, r))
            {
                if (other != null && s.Role.Friends.Remove(other.Id))
                {
                    other.Friends.Remove(s.Role.Id);
                    s.Send(Change(s.World, FriendTab, 0, other));
                    Push(s.World, other, Change(s.World, FriendTab, 0, s.Role));
                }
            }
        }

        // 103709 → -103709: s n × entry, the players on line who are not yet friends.
        private static void Suggest(Session s, In r)
        {
            List<Role> roles = s.World.Sessions.Select(x => x.Role)
                .Where(x => x != null && x != s.Role && !s.Role.Friends.Contains(x.Id)).Distinct().Take(10).ToList();
            var reply = new Out(-103709).Short(roles.Count);
            roles.ForEach(x => Entry(reply, s.World, x));
            s.Send(reply);
        }

        private static IEnumerable<Role> Targets(World w, In r)
        {
            bool byName = r.Byte() == 1;
            var targets = new List<Role>();
            for (int n = r.Byte(); n > 0; n--)
            {
                string name = byName ? r.Str() : null;
                int id = byName ? 0 : r.Int();
                targets.Add(byName ? w.Roles.FirstOrDefault(x => x.Name == name) : Find(w, id));
            }
            return targets;
        }

        private static Role Find(World w, int id)
        {
            return w.Roles.FirstOrDefault(x => x.Id == id);
        }

        // -103712: i id, b on line (1), to each friend on line.
        private static void Online(Session s, int online)
        {
            foreach (int id in s.Role.Friends)
            {
                Push(s.World, Find(s.World, id), new Out(-103712).Int(s.Role.Id).Byte(online));
            }
        }

        private static void Push(World w, Role role, Out message)
        {
            foreach (Session x in w.Sessions.Where(x => x.Role == role && role != null))
            {
                x.Send(message);
            }
        }

        // -103708: b tab, b 1 added / 0 removed, the entry.
        private static Out Change(World w, int tab, int added, Role role)
        {
            return Entry(new Out(-103708).Byte(tab).Byte(added), w, role);
        }

        // b tab, s n × entry
        private static Out Block(Out o, World w, Role role, int tab)
        {
            List<Role> roles = (tab == FriendTab ? role.Friends : tab == ForbiddenTab ? role.Forbidden : role.FriendRequests)
                .Select(id => Find(w, id)).Where(x => x != null).ToList();
            o.Byte(tab).Short(roles.Count);
            roles.ForEach(x => Entry(o, w, x));
            return o;
        }

        // i id, b occupation, str name, s level, b vip, i power, str guild, b peerage, sb gives left to it (-1: none),
        // b stamina it sent, l last on line (ms since 1970), b on line
        private static Out Entry(Out o, World w, Role role)
        {
            return o.Int(role.Id).Byte(role.Occupation).Str(role.Name).Short(role.Level).Byte(0).Int(role.Stats.Power).Str("").Byte(0)
                .Byte(-1).Byte(0).Long(role.LastSeen != 0 ? role.LastSeen : role.CreateTime).Byte(w.Sessions.Any(x => x.Role == role) ? 1 : 0);
        }
    }
}
