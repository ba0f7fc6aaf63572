// Stand-in for the game server's peerage (爵位): the rank pushed at login, a rise paid by the title integral, the rank's gift once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class PeerageHandlers
    {
        // The client's peerage table (juewei.json, copied beside the program): each rank's level, integral needed and gold given.
        private static readonly List<Row> Table = JsonSerializer.Deserialize<Rows>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "juewei.json")),
            new JsonSerializerOptions { IncludeFields = true }).Datas;

        public class Rows { public List<Row> Datas; }
        public class Row { public int level, need_integral, reward_gold; }

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[103402] = Upgrade;
            handlers[103403] = Receive;
        }

        // At login: the title integral (property 19) and the rank.
        public static void Start(Session s)
        {
            s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(1).Int(19).Int(s.Role.TitleIntegral));
            s.Send(Info(s.Role));
        }

        // -103401: i rank, b 1 its gift taken
        private static Out Info(Role role) => new Out(-103401).Int(role.Peerage).Byte(role.PeerageReceived ? 1 : 0);

        // 103402: to the next rank, if the title integral reaches it; its gift is to take again.
        private static void Upgrade(Session s, In r)
        {
            Row next = Table.FirstOrDefault(x => x.level == s.Role.Peerage + 1);
            if (s.Refused(next == null, "已是最高爵位") || s.Refused(s.Role.TitleIntegral < next.need_integral, "爵位积分不足"))
            {
                return;
            }
            s.Role.Peerage = next.level;
            s.Role.PeerageReceived = false;
            s.Send(Info(s.Role));
        }

        // 103403: the rank's gold, once a rank.
        private static void Receive(Session s, In r)
        {
            Row row = Table.FirstOrDefault(x => x.level == s.Role.Peerage);
            if (s.Refused(row == null || s.Role.PeerageReceived, "奖励已领取"))
            {
                return;
            }
            s.Role.PeerageReceived = true;
            s.Role.Gold += row.reward_gold;
            s.Send(ShopHandlers.Money(s.Role));
            s.Send(Info(s.Role));
        }

    }
}
