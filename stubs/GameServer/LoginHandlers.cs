// Stand-in for the game server's login handlers: sign-in, the role list, create, delete and choose a role, the role's
// info with the starting state pushed after it, and entering the main city.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class LoginHandlers
    {
        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[100001] = Login;
            handlers[100003] = RoleList;
            handlers[100008] = CreateRole;
            handlers[100009] = DeleteRole;
            handlers[100004] = ChooseRole;
            handlers[100006] = RoleInfo;
        }

        // 100001: b 0, i server id, str account, str password, then the device's strings. No sign-in check: any account
        // and password are taken, and the reply carries them back.
        private static void Login(Session s, In r)
        {
            r.Byte();
            s.ServerId = r.Int();
            string name = r.Str(), password = r.Str();
            s.Account = s.World.SignIn(name);
            s.Send(new Out(-100001).Byte(1).Str(s.Account.Id).Str(name).Str(password).Int(s.ServerId));
        }

        private static void RoleList(Session s, In r)
        {
            var reply = new Out(-100003).Byte(s.Account.Roles.Count);
            foreach (Role role in s.Account.Roles)
            {
                reply.Int(role.Id).Str(role.Name).Byte(role.Occupation).Short(role.Level).Byte(0).Byte(role.Id == s.Account.LastRoleId ? 1 : 0);
                Stats(reply, role.Stats).Int(role.Stats.Power).Str(role.Avatar).Str(role.Strengthen).Str(role.Stones).Int(role.Exp);
            }
            s.Send(reply);
        }

        // 100008: str name, b occupation, b sex (the icon). Names are unique on the server and not empty.
        private static void CreateRole(Session s, In r)
        {
            string name = r.Str();
            int occupation = r.Byte(), icon = r.Byte();
            int error = name.Trim().Length == 0 ? s.World.Data.NameEmpty : s.World.Roles.Any(x => x.Name == name) ? s.World.Data.NameTaken : 0;
            if (error != 0)
            {
                s.Send(new Out(-100008).Byte(0).Int(error));
                return;
            }
            Role role = s.World.NewRole(name, occupation, icon);
            s.Account.Roles.Add(role);
            s.Send(Stats(new Out(-100008).Byte(1).Int(role.Id).Byte(role.Icon).Str(role.Name).Short(role.Level).Byte(role.Occupation).Str(role.Avatar), role.Stats)
                .Long(role.CreateTime));
        }

        // 100009: i role id.
        private static void DeleteRole(Session s, In r)
        {
            int id = r.Int();
            if (s.Account.Roles.RemoveAll(x => x.Id == id) == 0)
            {
                s.Send(new Out(-100009).Byte(0).Int(s.World.Data.NoSuchRole));
                return;
            }
            s.Send(new Out(-100009).Byte(1).Int(id).Long(World.Now));
        }

        // 100004: i role id, the role to play (also after a reconnect).
        private static void ChooseRole(Session s, In r)
        {
            int id = r.Int();
            s.Role = s.Account.Roles.Find(x => x.Id == id);
            if (s.Role == null)
            {
                s.Send(new Out(-100004).Byte(0).Int(s.World.Data.NoSuchRole));
                return;
            }
            s.Account.LastRoleId = id;
            s.Send(new Out(-100004).Byte(1));
        }

        // 100006: b reconnect, str scene, f x, y, z. The role's info, then its state (the client clears its items and skills
        // on -100006), then entering the city at its stored place; after a reconnect the client stays where it is.
        private static void RoleInfo(Session s, In r)
        {
            bool reconnect = r.Byte() == 1;
            string scene = r.Str();
            Role role = s.Role;
            if (reconnect)
            {
                role.Position = new[] { r.Float(), r.Float(), r.Float() };
            }
            s.Send(new Out(-100006).Int(role.Id).Int(s.ServerId).Str(role.Name).Short(role.Level).Float(role.Stats.MoveSpeed).Byte(role.Occupation)
                .Str(role.Avatar).Long(role.CreateTime).Byte(GuildHandlers.BossFightsLeft(role)).Long(new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds()));
            s.Send(TaskHandlers.Properties(role));
            s.Send(Items(new Out(-100501), role.Bag));
            s.Send(Items(new Out(-100500), role.Body).Byte(role.FashionHidden[0]).Byte(role.FashionHidden[1]).Byte(role.FashionHidden[2]));
            BagHandlers.Size(s);
            var skills = new Out(-100301).Byte(role.Skills.Count);
            role.Skills.ForEach(k => skills.Short(k[0]).Byte(k[1]).Byte(k[2]));
            s.Send(skills);
            s.Send(SkillHandlers.Passives(role));
            var tasks = new Out(-100801).Byte(role.Tasks.Count);
            role.Tasks.ForEach(t => tasks.Short(t[0]).Byte(t[1]).Byte(t[2]).Int(t[3]));
            s.Send(tasks);
            var mail = new Out(-100701).Short(role.Mail.Count);
            foreach (Mail m in role.Mail)
            {
                mail.Int(m.Id).Byte(m.Read ? 1 : 0).Long(m.Time).Str(m.Title).Str(m.Content).Byte(m.Items.Length);
                Array.ForEach(m.Items, i => mail.Int(i[0]).Int(i[1]));
                mail.Int(m.Gold).Int(m.Diamond).Int(0).Int(0).Int(0).Int(0).Int(0);
            }
            s.Send(mail);
            s.Send(ShopHandlers.Money(role));
            s.Send(ArenaHandlers.PvpVigor(role));
            s.Send(SignHandlers.Data(role));
            RankHandlers.Titles(s);
            FriendHandlers.Start(s);
            InstanceHandlers.Start(s);
            TaskHandlers.Start(s);
            PeerageHandlers.Start(s);
            MercenHandlers.Start(s);
            TrialHandlers.Start(s);
            TurnedHandlers.Start(s);
            GuildHandlers.Start(s);
            DungeonHandlers.Start(s);
            if (!reconnect)
            {
                s.Send(new Out(-100005).Byte(1).Int(1).Float(role.Position[0]).Float(role.Position[1]).Float(role.Position[2]).Int(0));
            }
            else if (scene == "HKScene_MainCity")
            {
                CityHandlers.Enter(s);
            }
        }

        // hp, attack, defence, critical, critical break, critical multiple, critical break multiple
        private static Out Stats(Out o, Occupation stats)
        {
            return o.Int(stats.Hp).Int(stats.Atk).Int(stats.Def).Int(stats.Crt).Int(stats.CrtResistance).Int(stats.CrtMagnification)
                .Int(stats.CrtMagnificationReduction);
        }

        // s n × {i item id, i model id, s position, s count, b strengthen, str stones, the magic and strengthen-added properties (EquipHandlers.Magic)}
        private static Out Items(Out o, IEnumerable<Item> items)
        {
            o.Short(items.Count());
            foreach (Item i in items)
            {
                EquipHandlers.Magic(o.Int(i.Id).Int(i.Model).Short(i.Position).Short(i.Count).Byte(i.Strengthen).Str(i.StoneIds), i);
            }
            return o;
        }
    }
}
