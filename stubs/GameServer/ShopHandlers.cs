// Stand-in for the game server's shop and recharge handlers: the shop's list by page, buying for gold or diamonds into
// the bag, the recharge offers; the payment service is not rebuilt, so a recharge stays unpaid and credits nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class ShopHandlers
    {
        // The shop (type 1) by page: {shop id, item model, price, pay type (1 diamond, 2 gold), limit (0 = none)}.
        private static readonly Dictionary<int, int[][]> Pages = new Dictionary<int, int[][]>
        {
            [1] = new[] { new[] { 101, 30001, 100, 2, 0 }, new[] { 102, 30002, 300, 2, 0 } },
            [3] = new[] { new[] { 301, 30003, 20, 1, 0 } },
            [4] = new[] { new[] { 401, 30003, 5, 1, 2 } },
        };

        // The recharge offers: {id, price, diamonds}.
        private static readonly object[][] Offers = { new object[] { "1", 6f, 60 }, new object[] { "2", 30f, 300 } };

        // Whether the payment service would answer paid: never in a run; only a test sets it.
        public static bool Paid;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101801] = List;
            handlers[101802] = Buy;
            handlers[103201] = RechargeList;
            handlers[400000] = Command;
        }

        // 101801: b shop type, b page, b pay type.
        private static void List(Session s, In r)
        {
            r.Byte();
            int page = r.Byte();
            int[][] goods;
            Pages.TryGetValue(page, out goods);
            goods = goods ?? new int[0][];
            var reply = new Out(-101801).Byte(1).Byte(page).Int(goods.Length);
            foreach (int[] g in goods)
            {
                reply.Int(g[0]).Int(g[1]).Int(g[2]).Byte(g[3]).Byte(g[4] == 0 ? 0 : 2);
                if (g[4] != 0)
                {
                    reply.Int(g[4]).Byte(0).Int(Left(s.Role, g));
                }
                reply.Byte(0).Byte(0).Byte(0);
            }
            s.Send(reply);
        }

        // 101802: b shop type, i shop id, i count. Paid from the hero's gold or diamonds, into the bag; too little money
        // or nothing left sells nothing.
        private static void Buy(Session s, In r)
        {
            r.Byte();
            int id = r.Int(), count = r.Int();
            int page = Pages.Keys.FirstOrDefault(p => Pages[p].Any(g => g[0] == id));
            int[] goods = page == 0 ? null : Pages[page].First(g => g[0] == id);
            Role role = s.Role;
            long price = goods == null ? 0 : (long)goods[2] * count;
            if (goods == null || count < 1 || (goods[4] != 0 && Left(role, goods) < count) || (goods[3] == 1 ? role.Diamond : role.Gold) < price)
            {
                return;
            }
            if (goods[3] == 1)
            {
                role.Diamond -= (int)price;
            }
            else
            {
                role.Gold -= price;
            }
            role.ShopBought[id] = role.ShopBought.GetValueOrDefault(id) + count;
            BagHandlers.Give(s, goods[1], count);
            s.Send(Money(role));
            s.Send(new Out(-101802).Byte(1).Int(id).Byte(page).Int(goods[4] == 0 ? 0 : Left(role, goods)));
        }

        // 103201: i n × {str id, f price, str price shown, str icon, str name, str description, str SDK name}.
        private static void RechargeList(Session s, In r)
        {
            var reply = new Out(-103201).Int(Offers.Length);
            foreach (object[] o in Offers)
            {
                reply.Str((string)o[0]).Float((float)o[1]).Str("¥" + o[1]).Str("").Str(o[2] + "钻石").Str("充值" + o[2] + "钻石").Str("");
            }
            s.Send(reply);
        }

        // 400000: str command. "#CHONGZHI id" is a recharge: it credits the offer's diamonds only when paid.
        private static void Command(Session s, In r)
        {
            string[] words = r.Str().Split(' ');
            object[] offer = Offers.FirstOrDefault(o => words.Length == 2 && words[0] == "#CHONGZHI" && (string)o[0] == words[1]);
            if (offer == null || !Paid)
            {
                Console.WriteLine("[" + s.Id + "] " + string.Join(" ", words) + ": not paid, nothing credited");
                return;
            }
            s.Role.Diamond += (int)offer[2];
            s.Send(Money(s.Role));
        }

        private static int Left(Role role, int[] goods)
        {
            return goods[4] - role.ShopBought.GetValueOrDefault(goods[0]);
        }

        // -100401: b type, i id, s n × {i property, value}: gold (102) as a long, diamonds (103) as an int.
        public static Out Money(Role role)
        {
            return new Out(-100401).Byte(1).Int(role.Id).Short(2).Int(102).Long(role.Gold).Int(103).Int(role.Diamond);
        }
    }
}
