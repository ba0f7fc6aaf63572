// Stand-in for the game server's daily sign-in: a day (or a total of days) of the client's sign table claimed once a role.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class SignHandlers
    {
        // The client's sign table (sign.json, copied beside the program): each row's id, type (1 a day, 2 a total), month
        // and reward (gold, diamonds, items "model|count#…").
        private static readonly List<Row> Table = JsonSerializer.Deserialize<Rows>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sign.json")),
            new JsonSerializerOptions { IncludeFields = true, PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower, PropertyNameCaseInsensitive = true }).Datas;

        public class Rows { public List<Row> Datas; }
        public class Row { public int Id, Type, Month, RewardGold, RewardDiamod; public string RewardItem; }

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[102402] = Sign;
        }

        // -102401: b month, b days in it, b today, b n × s signed day id, b n × s claimed total id: what the role claimed this month
        public static Out Data(Role role)
        {
            DateTime now = DateTime.Now;
            List<Row> claimed = Table.Where(r => r.Month == now.Month && role.Signed.Contains(r.Id)).ToList();
            Out o = new Out(-102401).Byte(now.Month).Byte(DateTime.DaysInMonth(now.Year, now.Month)).Byte(now.Day);
            foreach (int type in new[] { 1, 2 })
            {
                o.Byte(claimed.Count(r => r.Type == type));
                claimed.Where(r => r.Type == type).ToList().ForEach(r => o.Short(r.Id));
            }
            return o;
        }

        // 102402: s sign id -> -102402 (s id) and the row's gold, diamonds (-100401) and items. A second claim of the same id
        // is not answered.
        private static void Sign(Session s, In r)
        {
            short id = r.Short();
            if (s.Role.Signed.Contains(id))
            {
                Console.WriteLine("[" + s.Id + "] sign " + id + ": already signed");
                return;
            }
            s.Role.Signed.Add(id);
            s.Send(new Out(-102402).Short(id));
            Row row = Table.Find(x => x.Id == id);
            if (row != null)
            {
                s.Role.Gold += row.RewardGold;
                s.Role.Diamond += row.RewardDiamod;
                s.Send(ShopHandlers.Money(s.Role));
                VipHandlers.Items(row.RewardItem).ForEach(i => BagHandlers.Give(s, i[0], i[1]));
            }
        }
    }
}
