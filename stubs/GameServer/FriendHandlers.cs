// Stand-in for the game server's friends handlers: the game parameters and the lists pushed at login, a tab's list,
// asking by name or id, accepting or refusing, deleting, blocking and unblocking, stamina given and taken, suggested players,
// and friends seeing a role go on or off line.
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
            handlers[103704] = Forbid;
            handlers[103705] = Delete;
            handlers[103706] = GiveSp;
            handlers[103707] = TakeSp;
            handlers[103709] = Suggest;
            handlers[103710] = Unforbid;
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
            var lists = Counts(new Out(-103711), s.World, s.Role).Byte(3);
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
                    Push(s.World, target, Change(s.World, RequestTab, 1, s.Role, target));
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
                s.Send(Change(s.World, RequestTab, 0, other, s.Role));
                if (accept && !s.Role.Friends.Contains(other.Id))
                {
                    s.Role.Friends.Add(other.Id);
                    other.Friends.Add(s.Role.Id);
                    s.Send(Change(s.World, FriendTab, 1, other, s.Role));
                    Push(s.World, other, Change(s.World, FriendTab, 1, s.Role, other));
                }
            }
        }

        // 103705: b 1 by name / 0 by id, b n, n names or ids: out of each other's friends.
        private static void Delete(Session s, In r)
        {
            foreach (Role other in Targets(s.World, r).Where(x => x != null))
            {
                Unfriend(s, other);
            }
        }

        private static void Unfriend(Session s, Role other)
        {
            if (s.Role.Friends.Remove(other.Id))
            {
                other.Friends.Remove(s.Role.Id);
                s.Send(Change(s.World, FriendTab, 0, other, s.Role));
                Push(s.World, other, Change(s.World, FriendTab, 0, s.Role, other));
            }
        }

        // 103704: b 1 by name / 0 by id, b n, n names or ids: each blocked, out of the role's friends (both ways) and its
        // requests; within social_blacklist_limit, refused with the client's tips.
        private static void Forbid(Session s, In r)
        {
            int most = int.Parse(s.World.Data.GameParams["social_blacklist_limit"]);
            foreach (Role target in Targets(s.World, r))
            {
                if (s.Refused(target == null, "该玩家不存在") || target == s.Role
                    || s.Refused(s.Role.Forbidden.Contains(target.Id), "该玩家已存在于您的屏蔽列表中，无需重复屏蔽。")
                    || s.Refused(s.Role.Forbidden.Count >= most, "屏蔽数量已达上限，无法继续屏蔽"))
                {
                    continue;
                }
                Unfriend(s, target);
                if (s.Role.FriendRequests.Remove(target.Id))
                {
                    s.Send(Change(s.World, RequestTab, 0, target, s.Role));
                }
                s.Role.Forbidden.Add(target.Id);
                s.Send(Change(s.World, ForbiddenTab, 1, target, s.Role));
            }
        }

        // 103710: i id: out of the role's blocked players.
        private static void Unforbid(Session s, In r)
        {
            Role other = Find(s.World, r.Int());
            if (other != null && s.Role.Forbidden.Remove(other.Id))
            {
                s.Send(Change(s.World, ForbiddenTab, 0, other, s.Role));
            }
        }

        // 103706: i friend's id: a stamina gift, once a day to each friend and social_give_sp_limit a day in all, waits for
        // the friend. Each side's row of the other (-103708) and its counts (-103707) change.
        private static void GiveSp(Session s, In r)
        {
            Role role = Today(s.Role), friend = Find(s.World, r.Int());
            int most = int.Parse(s.World.Data.GameParams["social_give_sp_limit"]);
            if (friend == null || !role.Friends.Contains(friend.Id) || s.Refused(role.SpGiven.Count >= most, "今日赠送次数已达上限，无法继续送出体力。")
                || s.Refused(role.SpGiven.Contains(friend.Id), "今日已经赠送该好友体力。"))
            {
                return;
            }
            role.SpGiven.Add(friend.Id);
            friend.SpWaiting.Add(role.Id);
            s.Send(Change(s.World, FriendTab, 1, friend, role));
            s.Send(Counts(new Out(-103707), s.World, role));
            Push(s.World, friend, Change(s.World, FriendTab, 1, role, friend));
            Push(s.World, friend, Counts(new Out(-103707), s.World, friend));
        }

        // 103707: the waiting gifts taken, social_sp_limit a day, a stamina point each (energy, -100401 property 6); the
        // friends tab (-103701) and the counts (-103707) again.
        private static void TakeSp(Session s, In r)
        {
            Role role = Today(s.Role);
            int n = Takeable(s.World, role);
            if (n > 0)
            {
                role.SpWaiting.RemoveRange(0, n);
                role.SpTaken += n;
                s.Send(new Out(-100401).Byte(1).Int(role.Id).Short(1).Int(6).Int(role.Energy += n));
                s.Send(Block(new Out(-103701), s.World, role, FriendTab));
            }
            s.Send(Counts(new Out(-103707), s.World, role));
        }

        // The role with its day's stamina counts begun afresh on a new day.
        private static Role Today(Role role)
        {
            long day = World.Now / 86400000;
            if (role.SpDay != day)
            {
                role.SpDay = day;
                role.SpGiven.Clear();
                role.SpTaken = 0;
            }
            return role;
        }

        private static int Takeable(World w, Role role)
        {
            return Math.Min(role.SpWaiting.Count, int.Parse(w.Data.GameParams["social_sp_limit"]) - Today(role).SpTaken);
        }

        // b stamina to collect, b gives left today
        private static Out Counts(Out o, World w, Role role)
        {
            return o.Byte(Takeable(w, role)).Byte(int.Parse(w.Data.GameParams["social_give_sp_limit"]) - Today(role).SpGiven.Count);
        }

        // 103709 → -103709: s n × entry, the players on line who are not yet friends.
        private static void Suggest(Session s, In r)
        {
            List<Role> roles = s.World.Sessions.Select(x => x.Role)
                .Where(x => x != null && x != s.Role && !s.Role.Friends.Contains(x.Id)).Distinct().Take(10).ToList();
            var reply = new Out(-103709).Short(roles.Count);
            roles.ForEach(x => Entry(reply, s.World, x, s.Role));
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

        // -103708: b tab, b 1 added / 0 removed, the entry as the viewer sees it.
        private static Out Change(World w, int tab, int added, Role role, Role viewer)
        {
            return Entry(new Out(-103708).Byte(tab).Byte(added), w, role, viewer);
        }

        // b tab, s n × entry
        private static Out Block(Out o, World w, Role role, int tab)
        {
            List<Role> roles = (tab == FriendTab ? role.Friends : tab == ForbiddenTab ? role.Forbidden : role.FriendRequests)
                .Select(id => Find(w, id)).Where(x => x != null).ToList();
            o.Byte(tab).Short(roles.Count);
            roles.ForEach(x => Entry(o, w, x, role));
            return o;
        }

        // i id, b occupation, str name, s level, b vip, i power, str guild, b peerage, sb the viewer's gives left to it today (-1:
        // not its friend), b the gifts it sent that wait for the viewer, l last on line (ms since 1970), b on line
        private static Out Entry(Out o, World w, Role role, Role viewer)
        {
            int gives = !viewer.Friends.Contains(role.Id) ? -1 : Today(viewer).SpGiven.Contains(role.Id) ? 0 : 1;
            return o.Int(role.Id).Byte(role.Occupation).Str(role.Name).Short(role.Level).Byte(0).Int(role.Stats.Power)
                .Str(GuildHandlers.Of(w, role.Id)?.Name ?? "").Byte(role.Peerage)
                .Byte(gives).Byte(viewer.SpWaiting.Count(x => x == role.Id)).Long(role.LastSeen != 0 ? role.LastSeen : role.CreateTime)
                .Byte(w.Sessions.Any(x => x.Role == role) ? 1 : 0);
        }
    }
}
