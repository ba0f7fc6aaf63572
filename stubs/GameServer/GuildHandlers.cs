// Stand-in for the game server's guild handlers: create, the list and search, applying, answering, the members and
// applicants, places, removal, leaving, dissolution and the upgrade, pushed to the members on line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class GuildHandlers
    {
        const int PageSize = 10, Leader = 0, Member = 5, Cost = 20;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[102201] = Create;
            handlers[102202] = Apply;
            handlers[102203] = Answer;
            handlers[102204] = Remove;
            handlers[102205] = Exit;
            handlers[102206] = UpGrade;
            handlers[102207] = Place;
            handlers[102208] = Dissolve;
            handlers[102209] = List;
            handlers[102210] = Members;
            handlers[102211] = Search;
            handlers[102212] = Applicants;
        }

        // 102201: str name, b icon. A taken name, a role already in a guild or too few diamonds are refused with a tip;
        // else the diamonds are paid (-100401) and the guild is sent (-102201).
        private static void Create(Session s, In r)
        {
            string name = r.Str().Trim();
            int icon = r.Byte();
            string refusal = name.Length == 0 ? "公会名称不能为空" : s.World.Guilds.Any(g => g.Name == name) ? "公会名称已存在"
                : Of(s.World, s.Role.Id) != null ? "您已经拥有公会" : s.Role.Diamond < Cost ? "钻石不足" : null;
            if (refusal != null)
            {
                // -40000: b 1 a tip, b direction, i -9999 the text given, i 1, str text
                s.Send(new Out(-40000).Byte(1).Byte(0).Int(-9999).Int(1).Str(refusal));
                return;
            }
            s.Role.Diamond -= Cost;
            s.Send(ShopHandlers.Money(s.Role));
            var guild = new Guild { Id = s.World.Guilds.Count == 0 ? 1 : s.World.Guilds.Max(g => g.Id) + 1, Name = name, Icon = icon };
            guild.Places[s.Role.Id] = Leader;
            s.World.Guilds.Add(guild);
            s.Send(Info(guild, s.Role.Id));
        }

        // 102202: i guild id. The role is put on its applicants (-102202); the members on line see their count (-102219).
        private static void Apply(Session s, In r)
        {
            Guild guild = s.World.Guilds.FirstOrDefault(g => g.Id == r.Int());
            if (guild == null || Of(s.World, s.Role.Id) != null || guild.Applicants.ContainsKey(s.Role.Id))
            {
                return;
            }
            guild.Applicants[s.Role.Id] = World.Now;
            s.Send(new Out(-102202).Int(guild.Id));
            Push(s.World, guild, new Out(-102219).Int(guild.Applicants.Count));
        }

        // 102203: i applicant, b 1 agree / 0 refuse → -102203 to the answerer; an agreed applicant joins as a member
        // and gets the guild (-102201).
        private static void Answer(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int id = r.Int(), agree = r.Byte();
            if (guild == null || !guild.Applicants.Remove(id))
            {
                return;
            }
            s.Send(new Out(-102203).Int(id).Byte(agree));
            if (agree == 1 && Of(s.World, id) == null)
            {
                guild.Places[id] = Member;
                Push(s.World, id, Info(guild, id));
            }
        }

        // 102204: i member → -102204 i id, to every member on line and to the one removed.
        private static void Remove(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int id = r.Int();
            if (guild != null && id != s.Role.Id && guild.Places.ContainsKey(id) && guild.Places[s.Role.Id] < guild.Places[id])
            {
                Out removed = new Out(-102204).Int(id);
                Push(s.World, guild, removed);
                guild.Places.Remove(id);
            }
        }

        // 102205: leaving, for all but the leader: the members and the role see it as a removal (-102204 with its id).
        private static void Exit(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild != null && guild.Places[s.Role.Id] != Leader)
            {
                Push(s.World, guild, new Out(-102204).Int(s.Role.Id));
                guild.Places.Remove(s.Role.Id);
            }
        }

        // 102206 (the leader): one grade up → -102206 b grade, i experience, to the members.
        private static void UpGrade(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild != null && guild.Places[s.Role.Id] == Leader)
            {
                guild.Grade++;
                Push(s.World, guild, new Out(-102206).Byte(guild.Grade).Int(guild.Exp));
            }
        }

        // 102207: i member, b place, given by a higher place → -102207 i id, b place, to the members.
        private static void Place(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int id = r.Int(), place = r.Byte();
            if (guild != null && guild.Places.ContainsKey(id) && guild.Places[s.Role.Id] < place && place <= Member)
            {
                guild.Places[id] = place;
                Push(s.World, guild, new Out(-102207).Int(id).Byte(place));
            }
        }

        // 102208 (the leader): the guild is gone → -102208 to the members.
        private static void Dissolve(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild != null && guild.Places[s.Role.Id] == Leader)
            {
                Push(s.World, guild, new Out(-102208));
                s.World.Guilds.Remove(guild);
            }
        }

        // 102209: s page → -102209 type 0, that page of all guilds.
        private static void List(Session s, In r)
        {
            s.Send(Page(s, 0, s.World.Guilds, r.Short()));
        }

        // 102211: str word → -102209 type 1, the guilds whose name holds it.
        private static void Search(Session s, In r)
        {
            string word = r.Str();
            s.Send(Page(s, 1, s.World.Guilds.Where(g => g.Name.Contains(word)).ToList(), 1));
        }

        // 102210 → -102210 s n × {i id, b vip, b on line, i contribution, b occupation, b place, str name, s level,
        // i power, b peerage, i place bonus, i rewards}.
        private static void Members(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild == null)
            {
                return;
            }
            var reply = new Out(-102210).Short(guild.Places.Count);
            foreach (var m in guild.Places)
            {
                Role role = Find(s.World, m.Key);
                reply.Int(role.Id).Byte(0).Byte(s.World.Sessions.Any(x => x.Role == role) ? 1 : 0).Int(0).Byte(role.Occupation)
                    .Byte(m.Value).Str(role.Name).Short(role.Level).Int(role.Stats.Power).Byte(0).Int(0).Int(0);
            }
            s.Send(reply);
        }

        // 102212 → -102212 s n × {i id, l applied (ms since 1970), b occupation, str name, s level, i power, b vip, b peerage}.
        private static void Applicants(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild == null)
            {
                return;
            }
            var reply = new Out(-102212).Short(guild.Applicants.Count);
            foreach (var a in guild.Applicants)
            {
                Role role = Find(s.World, a.Key);
                reply.Int(role.Id).Long(a.Value).Byte(role.Occupation).Str(role.Name).Short(role.Level).Int(role.Stats.Power).Byte(0).Byte(0);
            }
            s.Send(reply);
        }

        // b type, s page size, s pages, s page, s n × {s rank, i id, b icon, str name, b grade, str leader, b leader's
        // occupation, s leader's level, s members, s most, b join type 1 (apply), b level limit 0, b applied}
        private static Out Page(Session s, int type, List<Guild> guilds, int page)
        {
            int pages = Math.Max(1, (guilds.Count + PageSize - 1) / PageSize);
            page = Math.Clamp(page, 1, pages);
            List<Guild> shown = guilds.Skip((page - 1) * PageSize).Take(PageSize).ToList();
            var reply = new Out(-102209).Byte(type).Short(PageSize).Short(pages).Short(page).Short(shown.Count);
            foreach (Guild g in shown)
            {
                Role leader = Find(s.World, g.Places.First(p => p.Value == Leader).Key);
                reply.Short(s.World.Guilds.IndexOf(g) + 1).Int(g.Id).Byte(g.Icon).Str(g.Name).Byte(g.Grade).Str(leader.Name)
                    .Byte(leader.Occupation).Short(leader.Level).Short(g.Places.Count).Short(g.MaxMembers).Byte(1).Byte(0)
                    .Byte(g.Applicants.ContainsKey(s.Role.Id) ? 1 : 0);
            }
            return reply;
        }

        // -102201: i id, b grade, b icon, str name, b place, i experience, b welfare grade, str notice, b altar gifts,
        // str gifts taken, i altar progress.
        private static Out Info(Guild g, int roleId)
        {
            return new Out(-102201).Int(g.Id).Byte(g.Grade).Byte(g.Icon).Str(g.Name).Byte(g.Places[roleId]).Int(g.Exp).Byte(1)
                .Str(g.Notice).Byte(0).Str("").Int(0);
        }

        private static Guild Of(World w, int roleId)
        {
            return w.Guilds.FirstOrDefault(g => g.Places.ContainsKey(roleId));
        }

        private static Role Find(World w, int id)
        {
            return w.Roles.First(x => x.Id == id);
        }

        private static void Push(World w, Guild guild, Out message)
        {
            foreach (int id in guild.Places.Keys)
            {
                Push(w, id, message);
            }
        }

        private static void Push(World w, int roleId, Out message)
        {
            foreach (Session x in w.Sessions.Where(x => x.Role != null && x.Role.Id == roleId))
            {
                x.Send(message);
            }
        }
    }
}
