// Stand-in for the game server's VIP handlers: the VIP level a role's recharged diamonds reach, each level's pages with its
// pack bought for diamonds and its gift taken once, and the day's purchases for diamonds that the level allows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class VipHandlers
    {
        // The client's VIP table (vip.json, copied beside the program): each level's recharge, text, gift and pack
        // ("model|count#…"), the pack's prices and the purchases for diamonds it allows a day.
        private static readonly List<Row> Table = JsonSerializer.Deserialize<Rows>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "vip.json")),
            new JsonSerializerOptions { IncludeFields = true }).Datas.OrderBy(x => x.vip_level).ToList();

        public class Rows { public List<Row> Datas; }
        public class Row
        {
            public int vip_level, recharge_value_min, sale_price, sale_price_show;
            public int count_shilian, count_mrzf, count_buy_sp, count_buy_vigor, count_buy_gold, count_mishi_buy, count_guild_boss_buy, count_guild_shop_fresh;
            public string vip_level_desc_i18n, onetime_reward_item, onetime_buy_items;
        }

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[104101] = Buy;
            handlers[104102] = Gift;
            handlers[100606] = DiamondBuy;
            // The VIP level and pages are pushed with the role's starting state.
            Action<Session, In> roleInfo = handlers[100006];
            handlers[100006] = (s, r) => { roleInfo(s, r); s.Send(LevelOut(s.Role)); s.Send(View(s.Role)); };
        }

        // A paid recharge's diamonds count towards the VIP level.
        public static void Recharged(Session s, int diamonds)
        {
            s.Role.Recharged += diamonds;
            s.Send(LevelOut(s.Role));
        }

        public static Row RowOf(Role role) => Table.Last(x => x.recharge_value_min <= role.Recharged);

        public static int Level(Role role) => RowOf(role).vip_level;

        // The client's count_diamond table (copied beside the program): the n-th purchase of a kind (id n) -> its price in
        // the kind's column (-1: none).
        private static readonly Dictionary<int, JsonElement> Prices = World.Table("count_diamond.json").ToDictionary(x => x.GetProperty("id").GetInt32());

        public static int Price(string column, int n) => Prices.TryGetValue(n, out JsonElement row) ? row.GetProperty(column).GetInt32() : -1;

        // The kinds bought for diamonds (HKBuySpConfirmUI.styleTypeDefine) that -100606 answers: the VIP row's allowance and
        // the price column, as the client reads them (vigor priced as stamina).
        private static readonly Dictionary<int, (Func<Row, int> Allowed, string Price)> Kinds = new Dictionary<int, (Func<Row, int>, string)>
        {
            [1] = (x => x.count_mishi_buy, "mishi"), [2] = (x => x.count_shilian, "shilian"), [3] = (x => x.count_buy_sp, "sp"),
            [4] = (x => x.count_guild_boss_buy, "guild_boss"), [5] = (x => x.count_buy_vigor, "sp"), [7] = (x => x.count_buy_gold, "diamond_buy_gold")
        };

        // -100401: the VIP level (property 108).
        private static Out LevelOut(Role role) => new Out(-100401).Byte(1).Int(role.Id).Short(1).Int(108).Int(Level(role));

        public static List<int[]> Items(string items) => (items ?? "").Split('#', StringSplitOptions.RemoveEmptyEntries)
            .Select(i => i.Split('|').Select(int.Parse).ToArray()).ToList();

        // -104101: i recharged, b n × {b level, str text, b n × (i model, i count) the gift, the same for the pack, i price
        // shown, i price}, b n × b level its gift taken, b n × b level its pack bought.
        private static Out View(Role role)
        {
            Out o = new Out(-104101).Int(role.Recharged).Byte(Table.Count);
            foreach (Row row in Table)
            {
                o.Byte(row.vip_level).Str(row.vip_level_desc_i18n ?? "");
                foreach (List<int[]> items in new[] { Items(row.onetime_reward_item), Items(row.onetime_buy_items) })
                {
                    o.Byte(items.Count);
                    items.ForEach(i => o.Int(i[0]).Int(i[1]));
                }
                o.Int(row.sale_price_show).Int(row.sale_price);
            }
            o.Byte(role.VipGifts.Count);
            role.VipGifts.ForEach(l => o.Byte(l));
            o.Byte(role.VipBought.Count);
            role.VipBought.ForEach(l => o.Byte(l));
            return o;
        }

        // 104101: b level -> the pack's diamonds paid, its items into the bag, -104102 (b level); refused above the role's
        // VIP level, bought already or for want of diamonds.
        private static void Buy(Session s, In r)
        {
            int level = r.Byte();
            Row row = Table.FirstOrDefault(x => x.vip_level == level && level > 0);
            if (s.Refused(row == null || level > Level(s.Role), "当前VIP等级不足") || s.Refused(s.Role.VipBought.Contains(level), "已购买")
                || s.Refused(s.Role.Diamond < row.sale_price, "钻石不足"))
            {
                return;
            }
            s.Role.Diamond -= row.sale_price;
            s.Role.VipBought.Add(level);
            s.Send(ShopHandlers.Money(s.Role));
            Items(row.onetime_buy_items).ForEach(i => BagHandlers.Give(s, i[0], i[1]));
            s.Send(new Out(-104102).Byte(level));
        }

        // 100606: b kind -> the next purchase's price paid (-100401), what it buys given as the client's dialogs say (a die, a
        // trial entry, 50 stamina, a guild boss fight, 50 vigor or 50000 gold), -100606 (b kind, b bought today); refused past
        // the role's VIP allowance or the prices, or for want of diamonds.
        private static void DiamondBuy(Session s, In r)
        {
            Role role = s.Role;
            int kind = r.Byte(), bought = role.DiamondBought.GetValueOrDefault(kind);
            if (!Kinds.TryGetValue(kind, out var k))
            {
                return;
            }
            int price = Price(k.Price, bought + 1);
            if (s.Refused(bought >= k.Allowed(RowOf(role)) || price < 0, "今日购买次数已用尽") || s.Refused(role.Diamond < price, "钻石不足"))
            {
                return;
            }
            role.Diamond -= price;
            role.DiamondBought[kind] = ++bought;
            switch (kind)
            {
                case 1:
                    role.QrDice++;
                    QueRomitHandlers.SendDice(s);
                    break;
                case 2:
                    // One entry used fewer, with the trial's state (-101515), from which the client counts the entries left.
                    role.TrialEntries--;
                    TrialHandlers.Start(s);
                    break;
                case 3:
                    s.Send(new Out(-100401).Byte(1).Int(role.Id).Short(1).Int(6).Int(role.Energy += 50));
                    break;
                case 4:
                    // One guild boss fight used fewer today (the day's count begun afresh first).
                    GuildHandlers.BossFightsLeft(role);
                    role.GuildBossFights--;
                    break;
                case 5:
                    role.Vigor += 50;
                    s.Send(ArenaHandlers.PvpVigor(role));
                    break;
                case 7:
                    role.Gold += 50000;
                    break;
            }
            s.Send(ShopHandlers.Money(role));
            s.Send(new Out(-100606).Byte(kind).Byte(bought));
        }

        // 104102: b level -> the gift's items into the bag, -104103 (b level); refused above the role's VIP level or taken.
        private static void Gift(Session s, In r)
        {
            int level = r.Byte();
            Row row = Table.FirstOrDefault(x => x.vip_level == level && level > 0);
            if (s.Refused(row == null || level > Level(s.Role), "当前VIP等级不足") || s.Refused(s.Role.VipGifts.Contains(level), "已领取"))
            {
                return;
            }
            s.Role.VipGifts.Add(level);
            Items(row.onetime_reward_item).ForEach(i => BagHandlers.Give(s, i[0], i[1]));
            s.Send(new Out(-104103).Byte(level));
        }
    }
}
