// Stand-in for the game server's shop and recharge handlers: the shop's list by page, the guild shop with its refresh,
// the arena and limited-time shops, buying for gold, diamonds, guild contribution or honour into the bag, the recharge
// offers; the payment service is not rebuilt, so a recharge stays unpaid and credits nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class ShopHandlers
    {
        // The shop (type 1) by page: {shop id, item model, price, pay type (1 diamond, 2 gold), limit (0 = none)}. A limit is
        // the role's for good (limit type 1): its n-th buy costs n × the price (101806). Page 9, on no tab of the shop window,
        // holds the mercenary dungeon's 定位令 and 复仇令, sold by their own row (101807).
        private static readonly Dictionary<int, int[][]> Pages = new Dictionary<int, int[][]>
        {
            [1] = new[] { new[] { 101, 30001, 100, 2, 0 }, new[] { 102, 30002, 300, 2, 0 } },
            [3] = new[] { new[] { 301, 30003, 20, 1, 0 } },
            [4] = new[] { new[] { 401, 30003, 5, 1, 2 } },
            [9] = new[] { new[] { 901, 9406, 100, 2, 0 }, new[] { 902, 9407, 100, 2, 0 } },
        };

        // The guild shop (type 2, page 1): {shop id, item model, gold price, pay type, limit, discount, contribution price,
        // guild level}.
        private static readonly int[][] GuildGoods =
        {
            new[] { 501, 30001, 50, 2, 0, 0, 0, 0 }, new[] { 502, 30003, 100, 2, 0, 0, 0, 2 }, new[] { 503, 30002, 100, 2, 5, 0, 50, 0 }
        };

        // Its level shop (page 2, not refreshed), in the same form: a row for each guild level.
        private static readonly int[][] GuildLevelGoods =
        {
            new[] { 511, 30001, 20, 2, 0, 0, 10, 1 }, new[] { 512, 30002, 40, 2, 0, 0, 20, 2 }, new[] { 513, 30003, 80, 2, 0, 0, 40, 3 }
        };

        // The arena shop (type 3, the page being the occupation): the boots, gloves and helmet of the occupation's suit
        // {shop id, item model, price}, paid in honour (currency 4), which its window (pay type 3, the honour shop) shows.
        private static int[][] Arena(int occupation)
        {
            int suit = occupation == 0 ? 90000 : occupation == 100 ? 91000 : 92000;
            return new[] { new[] { 601, suit + 4, 10 }, new[] { 602, suit + 5, 15 }, new[] { 603, suit + 6, 100 } };
        }

        // The limited-time shop (type 8): {shop id, item model, price, pay type, limit, discount in tenths (0 = none)}.
        private static readonly int[][] Limited = { new[] { 801, 30002, 300, 2, 3, 8 }, new[] { 802, 30003, 10, 1, 0, 0 } };

        // The recharge offers: {id, price, diamonds}.
        private static readonly object[][] Offers = { new object[] { "1", 6f, 60 }, new object[] { "2", 30f, 300 } };

        // Whether the payment service would answer paid: never in a run; only a test sets it.
        public static bool Paid;

        // The rebate pack (特惠礼包): {item model, count}; its offer is the recharge offer "1".
        private static readonly int[][] Yhlb = { new[] { 30001, 10 }, new[] { 30002, 5 }, new[] { 30003, 2 } };

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101801] = List;
            handlers[101802] = Buy;
            handlers[101807] = Single;
            handlers[101804] = GuildRefresh;
            handlers[101806] = LimitPrices;
            handlers[103201] = RechargeList;
            handlers[400000] = Command;
            handlers[103202] = YhlbTake;
            // The rebate pack is pushed with the role's starting state.
            Action<Session, In> roleInfo = handlers[100006];
            handlers[100006] = (s, r) => { roleInfo(s, r); s.Send(YhlbInfo(s.Role)); };
            // The limited-time shop is announced open until the day's end: -102503 i n × {b activity 4, i tip, i seconds left}.
            Action<Session, In> withYhlb = handlers[100006];
            handlers[100006] = (s, r) => { withYhlb(s, r); s.Send(new Out(-102503).Int(1).Byte(4).Int(0)
                .Int((int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds)); };
        }

        // 101801: b shop type, b page, b pay type. Type 8 is the limited-time shop: -101808 b n × {i id, i item model,
        // b 1 discounted, [b discount], b pay type, i price, b limit type, [i limit, i left]}.
        private static void List(Session s, In r)
        {
            int type = r.Byte();
            int page = r.Byte();
            if (type == 3)
            {
                // -101805: b occupation, b currency (4 honour), b n × {i id, i item model, s guild level, i price, b × 6 stats,
                // i rune item, i rune odds, b rune level}.
                int[][] arena = Arena(page);
                var arenaReply = new Out(-101805).Byte(page).Byte(4).Byte(arena.Length);
                foreach (int[] g in arena)
                {
                    arenaReply.Int(g[0]).Int(g[1]).Short(0).Int(g[2]).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0).Int(0).Int(0).Byte(0);
                }
                s.Send(arenaReply);
                return;
            }
            if (type == 2)
            {
                s.Send(GuildShop(s.Role, page));
                return;
            }
            if (type == 8)
            {
                var limited = new Out(-101808).Byte(Limited.Length);
                foreach (int[] g in Limited)
                {
                    limited.Int(g[0]).Int(g[1]).Byte(g[5] == 0 ? 0 : 1);
                    if (g[5] != 0)
                    {
                        limited.Byte(g[5]);
                    }
                    limited.Byte(g[3]).Int(g[2]).Byte(g[4] == 0 ? 0 : 1);
                    if (g[4] != 0)
                    {
                        limited.Int(g[4]).Int(Left(s.Role, g));
                    }
                }
                s.Send(limited);
                return;
            }
            int[][] goods;
            Pages.TryGetValue(page, out goods);
            goods = goods ?? new int[0][];
            var reply = new Out(-101801).Byte(1).Byte(page).Int(goods.Length);
            foreach (int[] g in goods)
            {
                Row(reply, s.Role, g);
            }
            s.Send(reply);
        }

        // A row of the shop: i id, i item model, i price, b pay type, b limit type, [i limit, b refresh type, i left], b sell status,
        // b discount, b fashion type.
        private static Out Row(Out o, Role role, int[] g)
        {
            o.Int(g[0]).Int(g[1]).Int(g[2]).Byte(g[3]).Byte(g[4] == 0 ? 0 : 1);
            if (g[4] != 0)
            {
                o.Int(g[4]).Byte(0).Int(Left(role, g));
            }
            return o.Byte(0).Byte(0).Byte(0);
        }

        // 101807: i item model -> -101807 the shop's row that sells it (none for an item it does not sell).
        private static void Single(Session s, In r)
        {
            int model = r.Int();
            int[] goods = Pages.Values.SelectMany(p => p).FirstOrDefault(g => g[1] == model);
            if (goods != null)
            {
                s.Send(Row(new Out(-101807), s.Role, goods));
            }
        }

        // -101803: b page, [page 1: l seconds to the refresh, i refreshes left, i diamonds a refresh], i n × {i id, i item model,
        // b order, b limit type, i limit, i gold price, i contribution price, b guild level, i left}. The goods come again each
        // hour: once the role's hour is past, their counts start again.
        private static Out GuildShop(Role role, int page)
        {
            if (role.GuildShopDue <= World.Now)
            {
                role.GuildShopDue = World.Now + 3600000;
                Array.ForEach(GuildGoods, g => role.ShopBought.Remove(g[0]));
            }
            int[][] shown = page == 1 ? GuildGoods : page == 2 ? GuildLevelGoods : new int[0][];
            var guild = new Out(-101803).Byte(page);
            if (page == 1)
            {
                int refreshes = VipHandlers.RowOf(role).count_guild_shop_fresh - role.GuildShopRefreshes;
                guild.Long((role.GuildShopDue - World.Now) / 1000).Int(Math.Max(0, refreshes)).Int(VipHandlers.Price("guild_shop", role.GuildShopRefreshes + 1));
            }
            guild.Int(shown.Length);
            for (int i = 0; i < shown.Length; i++)
            {
                int[] g = shown[i];
                guild.Int(g[0]).Int(g[1]).Byte(i).Byte(g[4] == 0 ? 0 : 1).Int(g[4]).Int(g[2]).Int(g[6]).Byte(g[7]).Int(Left(role, g));
            }
            return guild;
        }

        // 101804: the guild shop's refresh. Asked within the role's hour it is one of the day's refreshes its VIP row allows
        // (count_guild_shop_fresh) for count_diamond's guild_shop price (-100401), which ends the hour; the list comes again
        // (-101803); past the allowance or the diamonds refused with the window's tips.
        private static void GuildRefresh(Session s, In r)
        {
            Role role = s.Role;
            if (role.GuildShopDue > World.Now)
            {
                int price = VipHandlers.Price("guild_shop", role.GuildShopRefreshes + 1);
                if (s.Refused(role.GuildShopRefreshes >= VipHandlers.RowOf(role).count_guild_shop_fresh || price < 0, "今日主动刷新次数已用完")
                    || s.Refused(role.Diamond < price, "钻石数量不足"))
                {
                    return;
                }
                role.Diamond -= price;
                role.GuildShopRefreshes++;
                role.GuildShopDue = 0;
                s.Send(Money(role));
            }
            s.Send(GuildShop(role, 1));
        }

        // 101802: b shop type, i shop id, i count. Paid from the hero's gold or diamonds (at the discount; a limited shop item
        // at its next buys' prices), into the bag; too little money or contribution or nothing left sells nothing. -101802
        // b 1 shop / 2 guild shop / 4 limited-time shop, i id, b page, i left; a buy in the shop (商城) counts liveness row 3.
        private static void Buy(Session s, In r)
        {
            r.Byte();
            int id = r.Int(), count = r.Int();
            int page = Pages.Keys.FirstOrDefault(p => Pages[p].Any(g => g[0] == id));
            int[] guildGoods = GuildGoods.Concat(GuildLevelGoods).FirstOrDefault(g => g[0] == id);
            int[] arena = Arena(s.Role.Occupation).FirstOrDefault(g => g[0] == id);
            if (arena != null)
            {
                BuyArena(s, arena, count);
                return;
            }
            int[] goods = page != 0 ? Pages[page].First(g => g[0] == id) : guildGoods ?? Limited.FirstOrDefault(g => g[0] == id);
            Role role = s.Role;
            int contribution = guildGoods == null ? 0 : guildGoods[6] * count;
            long price = goods == null ? 0 : page != 0 && goods[4] != 0
                ? Enumerable.Range(goods[4] - Left(role, goods) + 1, Math.Clamp(count, 0, goods[4])).Sum(n => n * goods[2])
                : (long)goods[2] * count * (goods.Length > 5 && goods[5] != 0 ? goods[5] : 10) / 10;
            if (goods == null || count < 1 || (goods[4] != 0 && Left(role, goods) < count) || (goods[3] == 1 ? role.Diamond : role.Gold) < price
                || role.Donation < contribution)
            {
                return;
            }
            role.Donation -= contribution;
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
            s.Send(new Out(-101802).Byte(page != 0 ? 1 : guildGoods != null ? 2 : 4).Int(id).Byte(page).Int(goods[4] == 0 ? 0 : Left(role, goods)));
            if (page != 0)
            {
                TaskHandlers.Liveness(s, 3);
                CarnivalHandlers.Count(s, CarnivalHandlers.MallBuy);
            }
        }

        // 101806: i shop id, a limited shop item -> -101806 i id, i n × {i the n-th buy, i its price}.
        private static void LimitPrices(Session s, In r)
        {
            int id = r.Int();
            int[] goods = Pages.Values.SelectMany(p => p).FirstOrDefault(g => g[0] == id && g[4] != 0);
            if (goods != null)
            {
                Out reply = new Out(-101806).Int(id).Int(goods[4]);
                for (int n = 1; n <= goods[4]; n++)
                {
                    reply.Int(n).Int(n * goods[2]);
                }
                s.Send(reply);
            }
        }

        // An arena item for the role's honour → -101802 b 3.
        private static void BuyArena(Session s, int[] goods, int count)
        {
            if (count < 1 || s.Role.Honor < goods[2] * count)
            {
                return;
            }
            s.Role.Honor -= goods[2] * count;
            BagHandlers.Give(s, goods[1], count);
            s.Send(Money(s.Role));
            s.Send(new Out(-101802).Byte(3).Int(goods[0]).Byte(3).Int(0));
        }

        // An arena item (item_model's resource 1: its sale price in honour, 30% of its price here, as the arena shop's tip says)
        // sold or strengthened into another gives that honour back, pushed as its buy pushes it; false for any other item.
        public static bool GiveBack(Session s, JsonElement model, int count)
        {
            if (!model.TryGetProperty("resource", out var resource) || resource.GetInt32() != 1)
            {
                return false;
            }
            s.Role.Honor += model.GetProperty("sale_price").GetInt32() * count;
            s.Send(Money(s.Role));
            return true;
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
            VipHandlers.Recharged(s, (int)offer[2]);
        }

        // -103203: b state (0 to pay, 1 paid and to take, 2 taken: nothing more), b 0, str offer id, f price, str name,
        // i n × {i item model, i count}, str the worn equipment shown "id,id".
        private static Out YhlbInfo(Role role)
        {
            if (role.YhlbTaken)
            {
                return new Out(-103203).Byte(2);
            }
            int suit = role.Occupation == 0 ? 90000 : role.Occupation == 100 ? 91000 : 92000;
            Out o = new Out(-103203).Byte(Paid ? 1 : 0).Byte(0).Str((string)Offers[0][0]).Float((float)Offers[0][1]).Str("特惠礼包").Int(Yhlb.Length);
            foreach (int[] item in Yhlb)
            {
                o.Int(item[0]).Int(item[1]);
            }
            return o.Str((suit + 1) + "," + (suit + 2));
        }

        // 103202: the paid rebate pack's items into the bag: -103204 i n × {i item model, i count}, then its state 2.
        private static void YhlbTake(Session s, In r)
        {
            if (!Paid || s.Role.YhlbTaken)
            {
                Console.WriteLine("[" + s.Id + "] rebate pack: not paid, nothing given");
                return;
            }
            s.Role.YhlbTaken = true;
            Out o = new Out(-103204).Int(Yhlb.Length);
            foreach (int[] item in Yhlb)
            {
                BagHandlers.Give(s, item[0], item[1]);
                o.Int(item[0]).Int(item[1]);
            }
            s.Send(o);
            s.Send(YhlbInfo(s.Role));
        }

        private static int Left(Role role, int[] goods)
        {
            return goods[4] - role.ShopBought.GetValueOrDefault(goods[0]);
        }

        // -100401: b type, i id, s n × {i property, value}: gold (102) as a long, diamonds (103), guild contribution (107) and
        // honour (18) as ints.
        public static Out Money(Role role)
        {
            return new Out(-100401).Byte(1).Int(role.Id).Short(4).Int(102).Long(role.Gold).Int(103).Int(role.Diamond).Int(107).Int(role.Donation)
                .Int(18).Int(role.Honor);
        }
    }
}
