// Stand-in for the game server's team handlers: the team list of a type, making, joining (chosen or quick), leaving
// and removing a member, each change pushed to the team's members and the clients listing it; the leader's invite
// (from all on line or by group: friends, guild, recent contacts) and its answer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class TeamHandlers
    {
        const int Full = 3;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[102801] = Create;
            handlers[102802] = Join;
            handlers[102803] = QuickJoin;
            handlers[102804] = Exit;
            handlers[102805] = Remove;
            handlers[102806] = Show;
            handlers[102807] = InviteList;
            handlers[102808] = Invite;
            handlers[102809] = Answer;
            handlers[104006] = GroupInviteList;
        }

        // 102806: b shown (1) / closed (0), b type. Shown: -102801 str own team id, i n × a team block of that type.
        private static void Show(Session s, In r)
        {
            int shown = r.Byte(), type = r.Byte();
            s.TeamList = shown == 1 ? type : 0;
            if (shown == 1)
            {
                List<Team> teams = s.World.Teams.Where(t => Lists(s, t)).ToList();
                var reply = new Out(-102801).Str(Mine(s)?.Id ?? "").Int(teams.Count);
                teams.ForEach(t => Block(reply, s.World, t));
                s.Send(reply);
            }
        }

        // 102801: b type. A role already in a team is refused.
        private static void Create(Session s, In r)
        {
            if (s.Refused(Mine(s) != null, "你已在队伍中"))
            {
                return;
            }
            var team = new Team { Id = s.Role.Id.ToString(), Type = r.Byte() };
            team.Members.Add(s.Role.Id);
            s.World.Teams.Add(team);
            s.Send(new Out(-102804).Str(team.Id));
            Push(s.World, team, Block(new Out(-102802).Byte(1), s.World, team));
        }

        // 102802: str team id, b type, b join mode.
        private static void Join(Session s, In r)
        {
            string id = r.Str();
            Enter(s, s.World.Teams.FirstOrDefault(t => t.Id == id && Takes(s, t)), "队伍不存在");
        }

        // 102803: b type. The first team of the type with room that the role may join.
        private static void QuickJoin(Session s, In r)
        {
            int type = r.Byte();
            Enter(s, s.World.Teams.FirstOrDefault(t => t.Type == type && t.Members.Count < Full && Takes(s, t)), "没有可加入的队伍");
        }

        private static bool Enter(Session s, Team team, string missing)
        {
            if (s.Refused(Mine(s) != null, "你已在队伍中") || s.Refused(team == null, missing) || s.Refused(team.Members.Count >= Full, "队伍已满"))
            {
                return false;
            }
            team.Members.Add(s.Role.Id);
            s.Send(new Out(-102804).Str(team.Id));
            Push(s.World, team, Block(new Out(-102802).Byte(2), s.World, team));
            return true;
        }

        // 102807: the roles on line besides oneself that the own team takes: -102807 i n × {i id, str name, b job, s level,
        // i power, bo invited, b vip}.
        private static void InviteList(Session s, In r)
        {
            Team team = Mine(s);
            List<Role> roles = s.World.Sessions.Where(x => x.Role != null && x.Role.Id != s.Role.Id && (team == null || Takes(x, team)))
                .Select(x => x.Role).Distinct().ToList();
            var reply = new Out(-102807).Int(roles.Count);
            roles.ForEach(x => reply.Int(x.Id).Str(x.Name).Byte(x.Occupation).Short(x.Level).Int(x.Stats.Power).Byte(0).Byte(0));
            s.Send(reply);
        }

        // 104006: b group (1 friends, 2 guild members, 3 recent contacts: the roles it has written to or been written by in
        // private) → -104006 b group, i n × the group's roles on line, as in -102807.
        private static void GroupInviteList(Session s, In r)
        {
            int group = r.Byte();
            Guild guild = s.World.Guilds.FirstOrDefault(g => g.Places.ContainsKey(s.Role.Id));
            List<Role> roles = s.World.Sessions.Where(x => x.Role != null && x.Role.Id != s.Role.Id).Select(x => x.Role).Distinct()
                .Where(x => group == 1 ? s.Role.Friends.Contains(x.Id) : group == 3 ? s.Role.Contacts.Contains(x.Id)
                    : group == 2 && guild != null && guild.Places.ContainsKey(x.Id)).ToList();
            var reply = new Out(-104006).Byte(group).Int(roles.Count);
            roles.ForEach(x => reply.Int(x.Id).Str(x.Name).Byte(x.Occupation).Short(x.Level).Int(x.Stats.Power).Byte(0).Byte(0));
            s.Send(reply);
        }

        // 102808: i hero id. The leader's team is offered to that role (-102808 i leader id, str name, str team id, b type,
        // s level, i power); a role already in a team is refused.
        private static void Invite(Session s, In r)
        {
            int id = r.Int();
            Team team = Mine(s);
            if (team == null || s.Refused(s.World.Teams.Any(t => t.Members.Contains(id)), "对方已在队伍中"))
            {
                return;
            }
            foreach (Session x in s.World.Sessions.Where(x => x.Role != null && x.Role.Id == id))
            {
                x.Send(new Out(-102808).Int(s.Role.Id).Str(s.Role.Name).Str(team.Id).Byte(team.Type).Short(s.Role.Level).Int(s.Role.Stats.Power));
            }
        }

        // 102809: b agreed, str team id, b type, i leader id. Agreed: the role joins a team that takes it, and -102809 b type
        // tells it so.
        private static void Answer(Session s, In r)
        {
            int agreed = r.Byte();
            string id = r.Str();
            int type = r.Byte();
            if (agreed == 1 && Enter(s, s.World.Teams.FirstOrDefault(t => t.Id == id && Takes(s, t)), "队伍不存在"))
            {
                s.Send(new Out(-102809).Byte(type));
            }
        }

        // 102804: the role leaves its team.
        private static void Exit(Session s, In r)
        {
            Team team = Mine(s);
            if (team != null)
            {
                Leave(s.World, team, s.Role.Id);
            }
        }

        // A role that leaves the game (no session of it left) leaves its team, as by 102804.
        public static void Leave(Session s)
        {
            if (s.Role != null && !s.World.Sessions.Any(x => x.Role == s.Role))
            {
                Exit(s, null);
            }
        }

        // 102805: i hero id. Only the leader removes a member.
        private static void Remove(Session s, In r)
        {
            int id = r.Int();
            Team team = Mine(s);
            if (team != null && team.Members[0] == s.Role.Id && id != s.Role.Id && team.Members.Contains(id))
            {
                Leave(s.World, team, id);
            }
        }

        // The member goes (-102804 empty to it); the rest see the team changed (-102802 b 2), or gone when empty (-102803).
        private static void Leave(World w, Team team, int id)
        {
            team.Members.Remove(id);
            foreach (Session x in w.Sessions.Where(x => x.Role != null && x.Role.Id == id))
            {
                x.Send(new Out(-102804).Str(""));
            }
            if (team.Members.Count == 0)
            {
                w.Teams.Remove(team);
                PushAll(w, new Out(-102803).Str(team.Id));
            }
            else
            {
                Push(w, team, Block(new Out(-102802).Byte(2), w, team));
            }
        }

        // str id, b state (0 waiting), i n × {bo leader, i id, str name, i power, s level, b occupation, bo on line}.
        private static Out Block(Out o, World w, Team team)
        {
            o.Str(team.Id).Byte(0).Int(team.Members.Count);
            foreach (int id in team.Members)
            {
                Role role = w.Roles.First(x => x.Id == id);
                o.Byte(id == team.Members[0] ? 1 : 0).Int(id).Str(role.Name).Int(role.Stats.Power).Short(role.Level).Byte(role.Occupation)
                    .Byte(w.Sessions.Any(x => x.Role == role) ? 1 : 0);
            }
            return o;
        }

        private static Team Mine(Session s)
        {
            return s.World.Teams.FirstOrDefault(t => t.Members.Contains(s.Role.Id));
        }


        // Whether the session's list (102806) shows the team: one of its type that the role may join.
        private static bool Lists(Session s, Team team)
        {
            return team.Type == s.TeamList && Takes(s, team);
        }

        // Whether the role may join the team (102802, 102803, 102809) and is offered to it (102807): a guild boss team
        // (type 2) takes its leader's guild only.
        private static bool Takes(Session s, Team team)
        {
            return team.Type != 2 || s.World.Guilds.Any(g => g.Places.ContainsKey(team.Members[0]) && g.Places.ContainsKey(s.Role.Id));
        }

        // A team's change to its members and to the sessions whose list shows it.
        private static void Push(World w, Team team, Out message)
        {
            foreach (Session x in w.Sessions.Where(x => x.Role != null && (team.Members.Contains(x.Role.Id) || Lists(x, team))))
            {
                x.Send(message);
            }
        }

        private static void PushAll(World w, Out message)
        {
            foreach (Session x in w.Sessions.Where(x => x.Role != null))
            {
                x.Send(message);
            }
        }
    }
}
