// Stand-in for the game server's chat and mail handlers: a message goes to the others of its channel and back to its
// sender, a private contact is added or deleted, a mail's attachments are taken (one or all), read mail is cleared.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class ChatHandlers
    {
        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101011] = Chat;
            handlers[101006] = AddContact;
            handlers[101004] = DeleteContact;
            handlers[100702] = TakeMail;
            handlers[100705] = TakeAllMail;
            handlers[100706] = ClearMail;
        }

        // 101011: b channel, [private (5): i receiver], b type, then str text (type 0), s item position (type 1) or nothing (type
        // 2, a team invite). -101011 (b channel, i sender, str name, s level, b occupation, b vip, i receiver, b type, then the
        // text, the item, or the sender's team: str id, b type)
        // goes back to the sender and to the channel's others: world (3) everyone playing, guild (4) its guild's members,
        // private the receiver (each then the other's recent contact), team (6) its team's members.
        private static void Chat(Session s, In r)
        {
            int channel = r.Byte();
            int receiver = channel == 5 ? r.Int() : 0;
            int type = r.Byte();
            Role role = s.Role;
            var message = new Out(-101011).Byte(channel).Int(role.Id).Str(role.Name).Short(role.Level).Byte(role.Occupation).Byte(0)
                .Int(receiver).Byte(type);
            if (type == 0)
            {
                message.Str(r.Str());
            }
            else if (type == 2)
            {
                Team own = s.World.Teams.First(t => t.Members.Contains(role.Id));
                message.Str(own.Id).Byte(own.Type);
            }
            else
            {
                int position = r.Short();
                Item item = role.Items.First(i => i.Position == position);
                EquipHandlers.Magic(message.Int(item.Id).Int(item.Model).Short(item.Position).Short(item.Count).Byte(item.Strengthen).Str(""), item);
            }
            Role to = channel == 5 ? s.World.Roles.FirstOrDefault(x => x.Id == receiver) : null;
            if (to != null)
            {
                role.Contacts.Add(to.Id);
                to.Contacts.Add(role.Id);
            }
            Guild guild = channel == 4 ? s.World.Guilds.FirstOrDefault(g => g.Places.ContainsKey(role.Id)) : null;
            Team team = channel == 6 ? s.World.Teams.FirstOrDefault(t => t.Members.Contains(role.Id)) : null;
            foreach (Session other in s.World.Sessions.Where(o => o.Role != null && (o == s || channel == 3 || o.Role.Id == receiver
                || (guild != null && guild.Places.ContainsKey(o.Role.Id)) || (team != null && team.Members.Contains(o.Role.Id)))).ToList())
            {
                other.Send(message);
            }
        }

        // 101006: i role id. -101006: i the adder's id, i id, b occupation, str name, s level, b online, b vip.
        private static void AddContact(Session s, In r)
        {
            int id = r.Int();
            Role role = s.World.Roles.FirstOrDefault(x => x.Id == id);
            if (role != null)
            {
                s.Send(new Out(-101006).Int(s.Role.Id).Int(role.Id).Byte(role.Occupation).Str(role.Name).Short(role.Level)
                    .Byte(s.World.Sessions.Any(o => o.Role == role) ? 1 : 0).Byte(0));
            }
        }

        // 101004: i role id. -101004: i id, out of the private contacts (the client keeps them, as it adds them).
        private static void DeleteContact(Session s, In r)
        {
            int id = r.Int();
            if (s.World.Roles.Any(x => x.Id == id))
            {
                s.Send(new Out(-101004).Int(id));
            }
        }

        // 100702: i mail id: the mail is read and its attachments taken; -100702 i id.
        private static void TakeMail(Session s, In r)
        {
            int id = r.Int();
            Mail mail = s.Role.Mail.Find(m => m.Id == id && !m.Read);
            if (mail != null)
            {
                Take(s, mail);
            }
        }

        // 100705: every unread mail taken.
        private static void TakeAllMail(Session s, In r)
        {
            s.Role.Mail.Where(m => !m.Read).ToList().ForEach(m => Take(s, m));
        }

        // The attachments go to the role: its gold, diamonds and bag, the client told as after a purchase.
        private static void Take(Session s, Mail mail)
        {
            mail.Read = true;
            s.Role.Gold += mail.Gold;
            s.Role.Diamond += mail.Diamond;
            Array.ForEach(mail.Items, i => BagHandlers.Give(s, i[0], i[1]));
            s.Send(ShopHandlers.Money(s.Role));
            s.Send(new Out(-100702).Int(mail.Id));
        }

        // 100706: the read mail deleted (mail without attachments counts as read); -100704 s n × i id.
        private static void ClearMail(Session s, In r)
        {
            List<Mail> read = s.Role.Mail.Where(m => m.Read || (m.Items.Length == 0 && m.Gold == 0 && m.Diamond == 0)).ToList();
            var reply = new Out(-100704).Short(read.Count);
            foreach (Mail m in read)
            {
                s.Role.Mail.Remove(m);
                reply.Int(m.Id);
            }
            s.Send(reply);
        }
    }
}
