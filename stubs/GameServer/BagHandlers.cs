// Stand-in for the game server's bag handlers: using, selling and merging the role's stored items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class BagHandlers
    {
        // The items, by model: the client's item_model rows (copied beside the program), read for is_sale, sale_price, is_use,
        // the experience an item gives (num, kind 3), what it merges into (compose_items "model:count", the first pair), its base
        // properties (SkillHandlers) and its position, level and grade (EquipHandlers.Strengthened).
        public static readonly Dictionary<int, JsonElement> Models = World.Table("item_model.json").ToDictionary(m => m.GetProperty("id").GetInt32());

        // What a gift bag holds ({model, count}).
        private static readonly Dictionary<int, (int Model, int Count)[]> Gifts = new Dictionary<int, (int, int)[]>
        {
            [30101] = new[] { (30002, 2), (31002, 1) }, [30102] = new[] { (30003, 5) },
        };

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[100503] = Use;
            handlers[100505] = Sell;
            handlers[100517] = Merge;
        }

        // 100503: s position, s count. A usable item in the bag is used up by that many: a gift bag's contents go into the
        // bag and are shown by -100514 (b n × {i model, s count}); experience raises the level and opens its skills
        // (TaskHandlers.AddExp).
        private static void Use(Session s, In r)
        {
            Item item = Find(s, r.Short());
            int count = r.Short(), used = item?.Model ?? 0;
            if (item == null || !Models.TryGetValue(used, out var model) || model.GetProperty("is_use").GetInt32() != 1 || !Take(s, item, count))
            {
                return;
            }
            if (Gifts.TryGetValue(used, out var gift))
            {
                Out got = new Out(-100514).Byte(gift.Length);
                foreach (var (into, n) in gift)
                {
                    Give(s, into, n * count);
                    got.Int(into).Short(n * count);
                }
                s.Send(got);
            }
            if (model.GetProperty("kind").GetInt32() == 3)
            {
                TaskHandlers.AddExp(s, model.GetProperty("num").GetInt32() * count);
            }
        }

        // 100505: s position, s count. The count of an item on sale is sold for the model's price in gold, an arena item's in
        // honour (ShopHandlers.GiveBack).
        private static void Sell(Session s, In r)
        {
            Item item = Find(s, r.Short());
            int count = r.Short();
            if (item != null && Models.TryGetValue(item.Model, out var model) && model.GetProperty("is_sale").GetInt32() == 1 && Take(s, item, count)
                && !ShopHandlers.GiveBack(s, model, count))
            {
                s.Role.Gold += (long)model.GetProperty("sale_price").GetInt32() * count;
                s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(1).Int(102).Long(s.Role.Gold));
            }
        }

        // 100517: i material model, i result model, i results. Each result takes the model's count of the material,
        // from its stacks in the bag; -100517 (i result model, i results).
        private static void Merge(Session s, In r)
        {
            int from = r.Int(), into = r.Int(), times = r.Int();
            List<Item> stacks = s.Role.Bag.Where(i => i.Model == from).ToList();
            string[] compose = Models.TryGetValue(from, out var model) && model.TryGetProperty("compose_items", out var c) ? c.GetString().Split(',')[0].Split(':') : null;
            if (times < 1 || compose == null || int.Parse(compose[0]) != into || stacks.Sum(i => i.Count) < int.Parse(compose[1]) * times)
            {
                return;
            }
            int need = int.Parse(compose[1]) * times;
            foreach (Item stack in stacks.TakeWhile(_ => need > 0))
            {
                int taken = Math.Min(need, stack.Count);
                Take(s, stack, taken);
                need -= taken;
            }
            Give(s, into, times);
            s.Send(new Out(-100517).Int(into).Int(times));
        }

        // Into the bag (World.AddToBag) by stacks of the model's num, the client told of each by the places used (Size), then
        // -100505 (s position, s count) onto a stack, else -100508 (i id, i model, s position, s count, b strengthen, str
        // stones, the magic and strengthen-added properties).
        public static void Give(Session s, int model, int count)
        {
            for (int stack = Models[model].GetProperty("num").GetInt32(); count > 0; count -= stack)
            {
                int items = s.Role.Items.Count;
                Item item = s.World.AddToBag(s.Role, model, Math.Min(count, stack));
                Size(s);
                s.Send(s.Role.Items.Count == items ? new Out(-100505).Short(item.Position).Short(item.Count)
                    : EquipHandlers.Magic(new Out(-100508).Int(item.Id).Int(item.Model).Short(item.Position).Short(item.Count).Byte(0).Str(""), item));
            }
        }

        private static Item Find(Session s, int position)
        {
            return s.Role.Bag.FirstOrDefault(i => i.Position == position);
        }

        // Takes count from the stack: -100505 with what is left, or the places used (Size) and -100502 when none is.
        public static bool Take(Session s, Item item, int count)
        {
            if (count < 1 || count > item.Count)
            {
                return false;
            }
            item.Count -= count;
            if (item.Count > 0)
            {
                s.Send(new Out(-100505).Short(item.Position).Short(item.Count));
                return true;
            }
            s.Role.Items.Remove(item);
            Size(s);
            s.Send(new Out(-100502).Short(item.Position));
            return true;
        }

        // -100513: b 2 (the bag), s places used (what the bag's tabs list: not the fashion pieces, kind 18), s places in all;
        // then b 3 (the fashion tab), s the fashion pieces in the bag, s places in all. Sent before the item messages, which
        // redraw the open bag with the count.
        public static void Size(Session s)
        {
            s.Send(new Out(-100513).Byte(2).Short(s.Role.Bag.Count(i => Models[i.Model].GetProperty("kind").GetInt32() != 18)).Short(s.World.Data.BagSize));
            s.Send(new Out(-100513).Byte(3).Short(s.Role.Bag.Count(i => Models[i.Model].GetProperty("kind").GetInt32() == 18)).Short(s.World.Data.BagSize));
        }
    }
}
