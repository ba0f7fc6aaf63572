// Stand-in for the game server's guild handlers: create, the list and search, applying, answering, the members and
// applicants (one by one or all at once), how roles join, invitations, places, removal, leaving, dissolution, the hall's
// upgrades, the altar's donations and chests, the offline gold, the mercenary-soul requests, donations and their taking,
// the icon, the notice and the log, pushed to the members on line;
// the guild boss (炼狱秘境): its progress, the members' record, its scene with the stage's monsters, their hurt and the result,
// the reset its leader chooses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class GuildHandlers
    {
        const int PageSize = 10, Leader = 0, Member = 5, Cost = 20, AltarMost = 1;
        // A new guild's experience: the table's gold and diamond donations (10 + 20) take it to the first upgrade.
        const int StartExp = 970;
        // The experience each grade and welfare grade needs (guild_up, guild_fuli_up next_level_exp); the last is the top.
        private static readonly int[] GradeExp = { 1000, 3000 }, WelfareExp = { 500, 1500 };
        // The mercenary souls (item_model kind 23); a member's request cools down RequestCd s and lasts RequestLife s.
        private static readonly int[] Souls = { 9601, 9602 };
        const int RequestCd = 600, RequestLife = 86400;
        // The levels a guild's join limit asks (HKGuildNetData.guildLimitGradeValue, by index).
        private static readonly int[] JoinLevels = { 0, 20, 30, 40, 50, 60 };
        // 炼狱秘境: a member's fights a day; each monster's health; the stages' monsters, the boss first (guild_boss_config).
        const int BossFights = 2, BossHp = 300;
        private static readonly int[][] Stages = { new[] { 50001 }, new[] { 7004, 50001 }, new[] { 1533 } };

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
            handlers[102213] = RefuseAll;
            handlers[102220] = SetLimit;
            handlers[102226] = Invite;
            handlers[102227] = ReplyInvite;
            handlers[102214] = Donate;
            handlers[102216] = TakeOffline;
            handlers[102217] = Offline;
            handlers[102224] = WelfareUpGrade;
            handlers[104301] = MercenRequests;
            handlers[104303] = RequestSoul;
            handlers[104304] = DonateSoul;
            handlers[104305] = ReceiveSoul;
            handlers[102218] = OpenChest;
            handlers[102221] = GetLog;
            handlers[102222] = ChangeIcon;
            handlers[102223] = ChangeNotice;
            handlers[101336] = BossProgress;
            handlers[101337] = BossRecord;
            handlers[101331] = BossEnter;
            handlers[101342] = BossReset;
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
                s.Refused(true, refusal);
                return;
            }
            s.Role.Diamond -= Cost;
            s.Send(ShopHandlers.Money(s.Role));
            var guild = new Guild { Id = s.World.Guilds.Count == 0 ? 1 : s.World.Guilds.Max(g => g.Id) + 1, Name = name, Icon = icon, Exp = StartExp };
            guild.Places[s.Role.Id] = Leader;
            AddLog(guild, 1, s.Role.Name, name);
            s.World.Guilds.Add(guild);
            s.Send(Info(guild, s.Role));
            s.Send(Altar(guild, s.Role));
            s.Send(Limit(guild));
        }

        // At login: the role's mercenary souls if it has any (-103801), its guild (-102201), altar (-102215) and how roles join
        // it (-102220).
        public static void Start(Session s)
        {
            if (s.Role.Bag.Any(i => Souls.Contains(i.Model)))
            {
                s.Send(SoulCounts(s.Role));
            }
            Guild guild = Of(s.World, s.Role.Id);
            if (guild != null)
            {
                s.Send(Info(guild, s.Role));
                s.Send(Altar(guild, s.Role));
                s.Send(Limit(guild));
            }
            // -102503: i n × {b activity (1 炼狱秘境), i tip}: the guild boss is open.
            s.Send(new Out(-102503).Int(1).Byte(1).Int(0));
        }

        public static int BossFightsLeft(Role role)
        {
            long day = World.Now / 86400000;
            if (role.GuildBossDay != day)
            {
                role.GuildBossDay = day;
                role.GuildBossFights = 0;
            }
            return BossFights - role.GuildBossFights;
        }

        // 101336: i guild id -> -101336 b highest stage, b current stage, b fights left, b dead monsters, i max hp, i hurt.
        private static void BossProgress(Session s, In r)
        {
            Guild g = Of(s.World, s.Role.Id);
            if (g != null && g.Id == r.Int())
            {
                int[] stage = Stages[g.BossLevel - 1];
                s.Send(new Out(-101336).Byte(g.BossMax).Byte(g.BossLevel).Byte(BossFightsLeft(s.Role)).Byte(stage.Count(m => Hurt(g, m) >= BossHp))
                    .Int(BossHp).Int(Hurt(g, stage[0])));
            }
        }

        // 101337: i guild id -> -101337 b own record (1) [i hurt, b fights], b n × {str name, b job, i level, i hurt, b fights},
        // the members who fought, most hurt first.
        private static void BossRecord(Session s, In r)
        {
            Guild g = Of(s.World, s.Role.Id);
            if (g == null || g.Id != r.Int())
            {
                return;
            }
            var reply = new Out(-101337);
            int[] mine;
            if (g.BossRecord.TryGetValue(s.Role.Id, out mine))
            {
                reply.Byte(1).Int(mine[0]).Byte(mine[1]);
            }
            else
            {
                reply.Byte(0);
            }
            var rows = g.BossRecord.Where(x => g.Places.ContainsKey(x.Key)).OrderByDescending(x => x.Value[0]).ToList();
            reply.Byte(rows.Count);
            foreach (var x in rows)
            {
                Role role = Find(s.World, x.Key);
                reply.Str(role.Name).Byte(role.Occupation).Int(role.Level).Int(x.Value[0]).Byte(x.Value[1]);
            }
            s.Send(reply);
        }

        // 101342: b 1 the reset's window → -101344 b 1, b normal reset chosen, b super chosen. b 2, b type (1 normal, 2 super), by
        // the leader once past stage 1 (normal) or 3 (super), a type not chosen yet (a super after a normal): the guild's
        // experience (guild_boss_comm_reset; -102227 to the members) or the role's diamonds (guild_boss_super_reset; -100401)
        // paid → -101344 b 2 and the choice. The stand-in keeps no day's reset of the stages, so the choice is only kept.
        private static void BossReset(Session s, In r)
        {
            Guild g = Of(s.World, s.Role.Id);
            int request = r.Byte();
            if (g == null)
            {
                return;
            }
            if (request == 2)
            {
                int type = r.Byte();
                if (g.Places[s.Role.Id] != Leader || type < 1 || type > 2 || g.BossMax <= (type == 1 ? 1 : 3) || g.BossReset >= type)
                {
                    return;
                }
                int cost = int.Parse(s.World.Data.GameParams[type == 1 ? "guild_boss_comm_reset" : "guild_boss_super_reset"]);
                if (s.Refused(type == 1 ? g.Exp < cost : s.Role.Diamond < cost, type == 1 ? "公会经验不足" : "钻石数量不足"))
                {
                    return;
                }
                g.BossReset = type;
                if (type == 1)
                {
                    g.Exp -= cost;
                    Push(s.World, g, new Out(-102227).Int(g.Exp));
                }
                else
                {
                    s.Role.Diamond -= cost;
                    s.Send(ShopHandlers.Money(s.Role));
                }
            }
            s.Send(new Out(-101344).Byte(request).Byte(g.BossReset == 1 ? 1 : 0).Byte(g.BossReset == 2 ? 1 : 0));
        }

        // 101331: a member in a 炼狱秘境 team (type 2) enters the boss scene (-101331 f x, y, z where the hero is born);
        // refused with no fights left. The fight counts in its record.
        private static void BossEnter(Session s, In r)
        {
            Guild g = Of(s.World, s.Role.Id);
            if (g == null || !s.World.Teams.Any(t => t.Type == 2 && t.Members.Contains(s.Role.Id)) || s.Refused(BossFightsLeft(s.Role) <= 0, "当前已经没有进入次数"))
            {
                return;
            }
            s.Role.GuildBossFights++;
            int[] mine;
            if (!g.BossRecord.TryGetValue(s.Role.Id, out mine))
            {
                g.BossRecord[s.Role.Id] = mine = new int[2];
            }
            mine[1]++;
            s.Role.InGuildBoss = true;
            CityHandlers.Leave(s);
            s.Send(new Out(-101331).Float(0).Float(0).Float(0));
        }

        private static int Hurt(Guild g, int monster)
        {
            g.BossHurts.TryGetValue(monster, out int hurt);
            return hurt;
        }

        // 100904 in the boss scene: i instance -> -102601 each of the stage's monsters: i id (its monster id), i monster id,
        // b dead, f x, y, z, i max hp, i hp, s level.
        public static void BossReady(Session s, In r)
        {
            Guild g = Of(s.World, s.Role.Id);
            int[] stage = Stages[g.BossLevel - 1];
            for (int i = 0; i < stage.Length; i++)
            {
                int hp = BossHp - Hurt(g, stage[i]);
                s.Send(new Out(-102601).Int(stage[i]).Int(stage[i]).Byte(hp > 0 ? 0 : 1).Float(2f * i).Float(0).Float(1.5f).Int(BossHp).Int(hp).Short(g.BossLevel));
            }
        }

        // 100920 / 100921 in the boss scene: b n x (i spell, b targets x (b type, i target, b hits)); each hit on a monster of the
        // stage takes the role's attack off it -> -100920 b n x (i id, b type, i hp). When the last falls, -101334 the result:
        // b won, i stage, i gold, i diamonds, i guild money, i goods type, i goods id, b n, b n x (i hurt, str name, s rank),
        // b n x (i monster, str killer); the role is paid, the guild goes on to the next stage.
        public static void BossHurt(Session s, In r)
        {
            Guild g = Of(s.World, s.Role.Id);
            int[] stage = Stages[g.BossLevel - 1];
            var hp = new Out(-100920);
            var hit = new List<int>();
            for (int spells = r.Byte(); spells > 0; spells--)
            {
                r.Int();
                for (int targets = r.Byte(); targets > 0; targets--)
                {
                    r.Byte();
                    int target = r.Int(), hits = r.Byte(), before = Hurt(g, target);
                    if (stage.Contains(target) && before < BossHp && hits > 0)
                    {
                        int hurt = Math.Min(hits * s.Role.Stats.Atk, BossHp - before);
                        g.BossHurts[target] = before + hurt;
                        g.BossRecord[s.Role.Id][0] += hurt;
                        hit.Add(target);
                    }
                }
            }
            if (hit.Count == 0)
            {
                return;
            }
            hp.Byte(hit.Count);
            hit.ForEach(m => hp.Int(m).Byte(2).Int(BossHp - Hurt(g, m)));
            s.Send(hp);
            if (stage.All(m => Hurt(g, m) >= BossHp))
            {
                int gold = 100 * g.BossLevel;
                s.Role.Gold += gold;
                s.Send(ShopHandlers.Money(s.Role));
                var rows = g.BossRecord.Where(x => x.Value[0] > 0).OrderByDescending(x => x.Value[0]).ToList();
                var result = new Out(-101334).Byte(1).Int(g.BossLevel).Int(gold).Int(0).Int(0).Int(0).Int(-1).Byte(0).Byte(rows.Count);
                for (int i = 0; i < rows.Count; i++)
                {
                    result.Int(rows[i].Value[0]).Str(Find(s.World, rows[i].Key).Name).Short(i + 1);
                }
                s.Send(result.Byte(1).Int(stage[0]).Str(s.Role.Name));
                g.BossLevel = Math.Min(g.BossLevel + 1, Stages.Length);
                g.BossMax = Math.Max(g.BossMax, g.BossLevel);
                g.BossHurts.Clear();
                s.Role.InGuildBoss = false;
            }
        }

        // 102202: i guild id, of a guild that takes roles of the role's level. One that joins freely takes it at once; else the
        // role is put on its applicants (-102202); the members on line see their count (-102219).
        private static void Apply(Session s, In r)
        {
            int id = r.Int();
            Guild guild = s.World.Guilds.FirstOrDefault(g => g.Id == id);
            if (guild == null || Of(s.World, s.Role.Id) != null || guild.Applicants.ContainsKey(s.Role.Id) || guild.JoinType == 2
                || s.Role.Level < JoinLevels[guild.JoinGrade])
            {
                return;
            }
            if (guild.JoinType == 0)
            {
                Join(s.World, guild, s.Role.Id);
                return;
            }
            guild.Applicants[s.Role.Id] = World.Now;
            s.Send(new Out(-102202).Int(guild.Id));
            Push(s.World, guild, new Out(-102219).Int(guild.Applicants.Count));
        }

        // 102203: i applicant, b 1 agree / 0 refuse → -102203 to the answerer; an agreed applicant joins.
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
                Join(s.World, guild, id);
            }
        }

        // A role joins as a member: the log, and to it the guild (-102201), its altar (-102215) and how roles join (-102220).
        private static void Join(World w, Guild guild, int id)
        {
            Role role = Find(w, id);
            guild.Places[id] = Member;
            AddLog(guild, 2, role.Name);
            Push(w, id, Info(guild, role));
            Push(w, id, Altar(guild, role));
            Push(w, id, Limit(guild));
        }

        // 102213 (places 0 to 4): every applicant refused → -102213 to the answerer; the members on line see none left (-102219).
        private static void RefuseAll(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild != null && guild.Places[s.Role.Id] <= 4)
            {
                guild.Applicants.Clear();
                s.Send(new Out(-102213));
                Push(s.World, guild, new Out(-102219).Int(0));
            }
        }

        // 102220 (places 0 and 1): b how roles join (0 freely, 1 by applying, 2 none), b the level's index in JoinLevels → the
        // guild's list shows it, its members get it (-102220).
        private static void SetLimit(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int type = r.Byte(), grade = r.Byte();
            if (guild != null && guild.Places[s.Role.Id] <= 1 && type <= 2 && grade < JoinLevels.Length)
            {
                guild.JoinType = type;
                guild.JoinGrade = grade;
                Push(s.World, guild, Limit(guild));
            }
        }

        // -102220: b how roles join, b the level's index.
        private static Out Limit(Guild g) => new Out(-102220).Byte(g.JoinType).Byte(g.JoinGrade);

        // 102226: i role, by a member of places 0 to 4 → -102226 to that role: i inviter, str name, s level, i power, i guild
        // id, str guild name; refused for a role in a guild or off line.
        private static void Invite(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int id = r.Int();
            if (guild == null || guild.Places[s.Role.Id] > 4 || s.Refused(Of(s.World, id) != null, "该玩家已经拥有公会")
                || s.Refused(!s.World.Sessions.Any(x => x.Role != null && x.Role.Id == id), "该玩家不在线"))
            {
                return;
            }
            guild.Invited.Add(id);
            Push(s.World, id, new Out(-102226).Int(s.Role.Id).Str(s.Role.Name).Short(s.Role.Level).Int(s.Role.Stats.Power).Int(guild.Id).Str(guild.Name));
        }

        // 102227: i guild id, i inviter, b 0 agree / 1 refuse, by a role the guild invited: agreed and in no guild, it joins.
        private static void ReplyInvite(Session s, In r)
        {
            int id = r.Int();
            r.Int();
            int refuse = r.Byte();
            Guild guild = s.World.Guilds.FirstOrDefault(g => g.Id == id);
            if (guild != null && guild.Invited.Remove(s.Role.Id) && refuse == 0 && Of(s.World, s.Role.Id) == null)
            {
                Join(s.World, guild, s.Role.Id);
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
                AddLog(guild, 3, s.Role.Name);
            }
        }

        // 102206 (places 0 and 1), with the grade's experience and below the top: one grade up → -102206 b grade,
        // i experience, to the members.
        private static void UpGrade(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild != null && guild.Places[s.Role.Id] <= 1 && guild.Grade < GradeExp.Length && guild.Exp >= GradeExp[guild.Grade - 1])
            {
                guild.Grade++;
                Push(s.World, guild, new Out(-102206).Byte(guild.Grade).Int(guild.Exp));
            }
        }

        // 102224 (places 0 and 1): the welfare one grade up, below the guild's grade and with the experience →
        // -102224 b welfare grade, i experience, to the members.
        private static void WelfareUpGrade(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild != null && guild.Places[s.Role.Id] <= 1 && guild.Welfare < guild.Grade && guild.Welfare < WelfareExp.Length
                && guild.Exp >= WelfareExp[guild.Welfare - 1])
            {
                guild.Welfare++;
                Push(s.World, guild, new Out(-102224).Byte(guild.Welfare).Int(guild.Exp));
            }
        }

        // The offline gold: guild_offline_minute_res a minute from when the role last went off line (to now), an hour's at most.
        private static int[] OfflineGold(Session s)
        {
            int rate = int.Parse(s.World.Data.GameParams["guild_offline_minute_res"]), most = 60 * rate;
            int due = s.Role.LastSeen > s.Role.OfflineTakenAt ? (int)Math.Min(most - s.Role.OfflineTaken, (World.Now - s.Role.LastSeen) / 60000 * rate) : 0;
            return new[] { s.Role.OfflineTaken, Math.Max(0, due), most };
        }

        // 102217, in a guild → -102217 i taken, i due, i most, b 0.
        private static void Offline(Session s, In r)
        {
            if (Of(s.World, s.Role.Id) != null)
            {
                int[] g = OfflineGold(s);
                s.Send(new Out(-102217).Int(g[0]).Int(g[1]).Int(g[2]).Byte(0));
            }
        }

        // 102216: the due gold is taken (-100401) → -102217 i taken, i 0, i most, b 1.
        private static void TakeOffline(Session s, In r)
        {
            int[] g = OfflineGold(s);
            if (Of(s.World, s.Role.Id) == null || g[1] == 0)
            {
                return;
            }
            s.Role.Gold += g[1];
            s.Role.OfflineTaken += g[1];
            s.Role.OfflineTakenAt = World.Now;
            s.Send(ShopHandlers.Money(s.Role));
            s.Send(new Out(-102217).Int(s.Role.OfflineTaken).Int(0).Int(g[2]).Byte(1));
        }

        // 104301, in a guild → -104301 i cool-down (s), i donations, i n × {i id, i role, str name, s level, b occupation,
        // b place, i soul, b given, str donor, i time left (s)}.
        private static void MercenRequests(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild != null)
            {
                s.Send(Requests(s.World, guild, s.Role));
            }
        }

        private static Out Requests(World w, Guild g, Role role)
        {
            int now = (int)(World.Now / 1000);
            var o = new Out(-104301).Int(Cooldown(g, role.Id, now)).Int(g.MercenDonated.GetValueOrDefault(role.Id))
                .Int(g.MercenRequests.Count);
            foreach (int[] q in g.MercenRequests)
            {
                Role x = Find(w, q[1]);
                o.Int(q[0]).Int(x.Id).Str(x.Name).Short(x.Level).Byte(x.Occupation).Byte(g.Places.GetValueOrDefault(x.Id, Member)).Int(q[2])
                    .Byte(q[3] > 0 ? 1 : 0).Str(q[3] > 0 ? Find(w, q[3]).Name : "").Int(q[4] + RequestLife - now);
            }
            return o;
        }

        // What is left of the role's last request's cool-down (s).
        private static int Cooldown(Guild g, int roleId, int now)
        {
            int[] mine = g.MercenRequests.LastOrDefault(q => q[1] == roleId);
            return mine == null ? 0 : Math.Max(0, mine[4] + RequestCd - now);
        }

        // 104303: i soul, by a member whose last request has cooled down → -104303 i role, i soul, i cool-down (s) to the
        // members on line, each with its own cool-down.
        private static void RequestSoul(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int soul = r.Int(), now = (int)(World.Now / 1000);
            if (guild != null && Souls.Contains(soul) && !guild.MercenRequests.Any(q => q[1] == s.Role.Id && q[4] + RequestCd > now))
            {
                guild.MercenRequests.Add(new[] { guild.MercenRequests.Select(q => q[0]).DefaultIfEmpty().Max() + 1, s.Role.Id, soul, 0, now });
                foreach (int id in guild.Places.Keys)
                {
                    Push(s.World, id, new Out(-104303).Int(s.Role.Id).Int(soul).Int(Cooldown(guild, id, now)));
                }
            }
        }

        // 104304: i request, another member's not yet given, by one owning that soul under gmc_tired_value donations → the
        // soul leaves its bag (-100505, or -100513 and -100502; -103801), -104304 i request, i donations; the requester on
        // line gets its list.
        private static void DonateSoul(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int id = r.Int();
            int[] q = guild?.MercenRequests.FirstOrDefault(x => x[0] == id);
            Item item = q == null ? null : s.Role.Bag.FirstOrDefault(i => i.Model == q[2]);
            int done = guild == null ? 0 : guild.MercenDonated.GetValueOrDefault(s.Role.Id);
            if (item == null || q[1] == s.Role.Id || q[3] != 0 || done >= int.Parse(s.World.Data.GameParams["gmc_tired_value"]))
            {
                return;
            }
            q[3] = s.Role.Id;
            guild.MercenDonated[s.Role.Id] = ++done;
            if (--item.Count > 0)
            {
                s.Send(new Out(-100505).Short(item.Position).Short(item.Count));
            }
            else
            {
                s.Role.Items.Remove(item);
                BagHandlers.Size(s);
                s.Send(new Out(-100502).Short(item.Position));
            }
            s.Send(SoulCounts(s.Role));
            s.Send(new Out(-104304).Int(id).Int(done));
            Push(s.World, q[1], Requests(s.World, guild, Find(s.World, q[1])));
        }

        // 104305: i request, the role's own and given → the soul into its bag, -103801, -104305 i request.
        private static void ReceiveSoul(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int id = r.Int();
            int[] q = guild?.MercenRequests.FirstOrDefault(x => x[0] == id && x[1] == s.Role.Id && x[3] != 0);
            if (q != null)
            {
                guild.MercenRequests.Remove(q);
                BagHandlers.Give(s, q[2], 1);
                s.Send(SoulCounts(s.Role));
                s.Send(new Out(-104305).Int(id));
            }
        }

        // -103801 i n × {i soul, i count in the bag (0 none)}.
        private static Out SoulCounts(Role role)
        {
            var o = new Out(-103801).Int(Souls.Length);
            foreach (int soul in Souls)
            {
                o.Int(soul).Int(role.Bag.Where(i => i.Model == soul).Sum(i => i.Count));
            }
            return o;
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

        // The altar donations (the guild_up rows): {gold cost, diamond cost, guild experience, contribution, altar progress}.
        private static readonly int[][] Donations =
        {
            new[] { 100, 0, 10, 10, 50 }, new[] { 0, 10, 20, 20, 100 }, new[] { 0, 100, 200, 200, 1000 }
        };

        // The altar chests (guild_exp_gift): {id, progress needed, gold}, and the items {model, count} of the second.
        private static readonly int[][] Chests = { new[] { 1, 50, 500 }, new[] { 2, 150, 1000 } };

        // 102214: b type (1 gold, 2 and 3 diamonds). With a donation of the type left today and the money, it is paid (-100401), the guild
        // gains experience and altar progress, the members see it (-102214 i id, str name, i experience, i progress,
        // i contribution) and the donor its donations left (-102215); it counts liveness row 4.
        private static void Donate(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int type = r.Byte();
            Role role = s.Role;
            if (guild == null || type < 1 || type > 3 || role.AltarUsed[type - 1] >= AltarMost)
            {
                return;
            }
            int[] d = Donations[type - 1];
            if (role.Gold < d[0] || role.Diamond < d[1])
            {
                return;
            }
            role.AltarUsed[type - 1]++;
            role.Gold -= d[0];
            role.Diamond -= d[1];
            role.Donation += d[3];
            guild.Exp += d[2];
            guild.AltarProgress += d[4];
            s.Send(ShopHandlers.Money(role));
            Push(s.World, guild, new Out(-102214).Int(role.Id).Str(role.Name).Int(guild.Exp).Int(guild.AltarProgress).Int(d[3]));
            s.Send(Altar(guild, role));
            TaskHandlers.Liveness(s, 4);
        }

        // 102218: b chest id. Reached and not yet opened: its gold (and items) go to the role; -102218 b id.
        private static void OpenChest(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int id = r.Byte();
            int[] chest = Chests.FirstOrDefault(c => c[0] == id);
            if (guild == null || chest == null || guild.AltarProgress < chest[1] || s.Role.AltarGifts.Contains(chest[0]))
            {
                return;
            }
            s.Role.AltarGifts.Add(chest[0]);
            s.Role.Gold += chest[2];
            if (chest[0] == 2)
            {
                BagHandlers.Give(s, 30001, 2);
            }
            s.Send(ShopHandlers.Money(s.Role));
            s.Send(new Out(-102218).Byte(chest[0]));
        }

        // -102215: b gold, diamond, more-diamond donations made, b most a day, i altar progress.
        private static Out Altar(Guild g, Role role)
        {
            return new Out(-102215).Byte(role.AltarUsed[0]).Byte(role.AltarUsed[1]).Byte(role.AltarUsed[2]).Byte(AltarMost).Int(g.AltarProgress);
        }

        // 102222 (the leader): b icon → -102222 b icon, to the members.
        private static void ChangeIcon(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            int icon = r.Byte();
            if (guild != null && guild.Places[s.Role.Id] == Leader)
            {
                guild.Icon = icon;
                Push(s.World, guild, new Out(-102222).Byte(icon));
            }
        }

        // 102223 (places 0 and 1): str notice → -102223 str notice, to the members.
        private static void ChangeNotice(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            string notice = r.Str();
            if (guild != null && guild.Places[s.Role.Id] <= 1)
            {
                guild.Notice = notice;
                AddLog(guild, 4, s.Role.Name);
                Push(s.World, guild, new Out(-102223).Str(notice));
            }
        }

        // 102221 → -102221 s n × {l time (ms since 1970), str "log id,parameters"}.
        private static void GetLog(Session s, In r)
        {
            Guild guild = Of(s.World, s.Role.Id);
            if (guild == null)
            {
                return;
            }
            var reply = new Out(-102221).Short(guild.Log.Count);
            guild.Log.ForEach(l => reply.Long(l.Key).Str(l.Value));
            s.Send(reply);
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
                reply.Int(role.Id).Byte(0).Byte(s.World.Sessions.Any(x => x.Role == role) ? 1 : 0).Int(role.Donation).Byte(role.Occupation)
                    .Byte(m.Value).Str(role.Name).Short(role.Level).Int(role.Stats.Power).Byte(role.Peerage).Int(0).Int(role.OfflineTaken);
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
                reply.Int(role.Id).Long(a.Value).Byte(role.Occupation).Str(role.Name).Short(role.Level).Int(role.Stats.Power).Byte(0).Byte(role.Peerage);
            }
            s.Send(reply);
        }

        // b type, s page size, s pages, s page, s n × {s rank, i id, b icon, str name, b grade, str leader, b leader's
        // occupation, s leader's level, s members, s most, b how roles join, b the level's index, b applied}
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
                    .Byte(leader.Occupation).Short(leader.Level).Short(g.Places.Count).Short(g.MaxMembers).Byte(g.JoinType).Byte(g.JoinGrade)
                    .Byte(g.Applicants.ContainsKey(s.Role.Id) ? 1 : 0);
            }
            return reply;
        }

        // -102201: i id, b grade, b icon, str name, b place, i experience, b welfare grade, str notice, b altar donations
        // a day, str chests opened ('#'-separated), i altar progress.
        private static Out Info(Guild g, Role role)
        {
            return new Out(-102201).Int(g.Id).Byte(g.Grade).Byte(g.Icon).Str(g.Name).Byte(g.Places[role.Id]).Int(g.Exp).Byte(g.Welfare)
                .Str(g.Notice).Byte(AltarMost).Str(string.Join("#", role.AltarGifts)).Int(g.AltarProgress);
        }

        private static void AddLog(Guild guild, int id, params string[] values)
        {
            guild.Log.Add(new KeyValuePair<long, string>(World.Now, id + "," + string.Join(",", values)));
        }

        internal static Guild Of(World w, int roleId)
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
