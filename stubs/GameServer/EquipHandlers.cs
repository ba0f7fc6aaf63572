// Stand-in for the game server's equipment handlers: putting an item from the bag on and taking a worn one off, showing
// or hiding the worn fashion, strengthening an equipment with others, opening its stone slots, inlaying stones and
// making a better stone of three, refining an equipment's magic properties, smelting equipment into materials.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class EquipHandlers
    {
        // Strengthening: each material equipment gives a level (100 exp) for 100 gold, up to level 10.
        private const int LevelExp = 100, LevelGold = 100, MaxLevel = 10;
        // The diamonds that open an equipment's first to fourth stone slot.
        private static readonly int[] SlotDiamonds = { 3, 5, 8, 12 };
        // The stone that three of a stone make (as the client's item_model: the same child kind, a grade higher).
        private static readonly Dictionary<int, int> BetterStone = new Dictionary<int, int> { [40101] = 40102 };
        // The magic properties an equipment comes with ({key, value}; 9 attack, 10 defence, both int-valued), by model; each
        // key's range (as equip_sophisticate_pro_value's level 1); the refine stone, its count a refine takes (as item_model's
        // sophisticate_cost), the lock stone and the lock stones that 0-3 locked properties take (as the client counts them).
        private static readonly Dictionary<int, int[][]> StartMagic = new Dictionary<int, int[][]> { [10101] = new[] { new[] { 9, 12 }, new[] { 10, 5 } } };
        private static readonly Dictionary<int, (int Min, int Max)> MagicRange = new Dictionary<int, (int, int)> { [9] = (5, 30), [10] = (3, 15) };
        private const int RefineStone = 9564, RefineCost = 2, LockStone = 9565;
        private static readonly int[] LockStones = { 0, 1, 3, 6 };
        private static readonly Random Rolls = new Random();
        // The client's table of what strengthening adds (copied beside the program): by the model's equipment_position,
        // grade_limit and a strengthen level, the property and its value at that level for each grade (1-6: e, d, c, b, a, s).
        private static readonly JsonElement[] Stages = World.Table("item_strengthen_stage_property.json", "RECORDS").ToArray();

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[100506] = Move;
            handlers[100508] = AutoPutOn;
            handlers[103101] = Fashion;
            handlers[101700] = Preview;
            handlers[101701] = Strengthen;
            handlers[101711] = Inlay;
            handlers[101712] = TakeOut;
            handlers[101713] = OpenSlot;
            handlers[101714] = GemMake;
            handlers[101715] = Smelt;
            handlers[100515] = Refine;
            handlers[100516] = RefineSave;
        }

        // 100506: s from, s to. From the bag to worn place `to` (1-11), swapping what is worn there; or, with to 0, a worn
        // item to the first free place of the bag. -100513 the bag's size, then -100506: i model A, s A from, s A to, s 0,
        // i model B, s B from, s B to, s 0 (A 0 when only B moves).
        private static void Move(Session s, In r)
        {
            int from = r.Short(), to = r.Short();
            Item item = s.Role.Items.FirstOrDefault(i => i.Position == from);
            if (item == null || (from >= 12 ? to < 1 || to > 11 : to != 0))
            {
                return;
            }
            if (to == 0)
            {
                to = Enumerable.Range(12, s.World.Data.BagSize).FirstOrDefault(p => s.Role.Items.All(i => i.Position != p));
                if (to == 0)
                {
                    return;
                }
            }
            Out moved = Swap(s, item, to);
            BagHandlers.Size(s);
            s.Send(moved);
        }

        // The item to place `to`, what is worn there to the item's place: -100506, to be sent.
        private static Out Swap(Session s, Item item, int to)
        {
            int from = item.Position;
            Item worn = s.Role.Body.FirstOrDefault(i => i.Position == to);
            Out reply = new Out(-100506);
            if (worn != null)
            {
                worn.Position = from;
                reply.Int(worn.Model).Short(to).Short(from).Short(0);
            }
            else
            {
                reply.Int(0).Short(0).Short(0).Short(0);
            }
            item.Position = to;
            return reply.Int(item.Model).Short(from).Short(to).Short(0);
        }

        // 100508. Each place gets the bag's strongest equipment (kind 10, a fashion 18) of the role's occupation and within its
        // level (grade_limit) whose power (item_model's) passes the worn one's, as the client finds a better one
        // (HKRoleItemManager.IsBetter): -100513, -100506 each; then -100509, the end.
        private static void AutoPutOn(Session s, In r)
        {
            var moved = new List<Out>();
            foreach (Item best in s.Role.Bag.Where(i => (Of(i, "kind") is 10 or 18) && Of(i, "occupation_limit") == s.Role.Occupation
                    && Of(i, "grade_limit") <= s.Role.Level)
                .GroupBy(i => Of(i, "equipment_position")).Select(g => g.OrderByDescending(i => Of(i, "power")).First())
                .Where(i => s.Role.Body.All(w => w.Position != Of(i, "equipment_position") || Of(w, "power") < Of(i, "power"))).ToList())
            {
                moved.Add(Swap(s, best, Of(best, "equipment_position")));
            }
            BagHandlers.Size(s);
            moved.ForEach(s.Send);
            s.Send(new Out(-100509));
        }

        // The item's model's column (item_model), 0 where the row has none.
        private static int Of(Item i, string column) => BagHandlers.Models[i.Model].TryGetProperty(column, out var v) ? v.GetInt32() : 0;

        // 103101: b weapon, b coat, b wing (0 shown, 1 hidden), kept for the role; -103101 the same.
        private static void Fashion(Session s, In r)
        {
            s.Role.FashionHidden = new[] { r.Byte(), r.Byte(), r.Byte() };
            s.Send(new Out(-103101).Byte(s.Role.FashionHidden[0]).Byte(s.Role.FashionHidden[1]).Byte(s.Role.FashionHidden[2]));
        }

        // 101700: s equipment's position, s n, n × s material position (other equipment in the bag). -101700: i gold,
        // s level, i exp, b n × {i key, i value}: what strengthening to that level adds (Strengthened).
        private static void Preview(Session s, In r)
        {
            int position = r.Short();
            Item main = s.Role.Items.FirstOrDefault(i => i.Position == position);
            List<Item> materials = Materials(s, r, main);
            if (materials != null)
            {
                int level = Math.Min(main.Strengthen + materials.Count, MaxLevel);
                List<int[]> added = Strengthened(main.Model, level);
                Out reply = new Out(-101700).Int(LevelGold * materials.Count).Short(level).Int(level * LevelExp).Byte(added.Count);
                added.ForEach(p => reply.Int(p[0]).Int(p[1]));
                s.Send(reply);
            }
        }

        // 101701: as 101700. The materials are used up (an arena item's honour given back, ShopHandlers.GiveBack) and their
        // gold paid (-100401), the equipment rises (-100508 with its level); -101701.
        private static void Strengthen(Session s, In r)
        {
            int position = r.Short();
            Item main = s.Role.Items.FirstOrDefault(i => i.Position == position);
            List<Item> materials = Materials(s, r, main);
            if (materials == null || s.Role.Gold < LevelGold * materials.Count)
            {
                return;
            }
            s.Role.Gold -= LevelGold * materials.Count;
            materials.ForEach(m => ShopHandlers.GiveBack(s, BagHandlers.Models[m.Model], m.Count));
            materials.ForEach(m => Take(s, m, m.Count));
            main.Strengthen = Math.Min(main.Strengthen + materials.Count, MaxLevel);
            s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(1).Int(102).Long(s.Role.Gold));
            Send(s, main);
            s.Send(new Out(-101701));
        }

        // s n, n × s position: the materials, each another item in the bag; null when one is not, or the main is missing.
        private static List<Item> Materials(Session s, In r, Item main)
        {
            int n = r.Short();
            List<Item> materials = Enumerable.Range(0, n).Select(_ => r.Short()).Distinct()
                .Select(p => s.Role.Bag.FirstOrDefault(i => i.Position == p && i != main)).ToList();
            return main == null || n == 0 || materials.Count != n || materials.Contains(null) ? null : materials;
        }

        // 101713: s equipment's position. Its next stone slot is opened for that slot's diamonds (-100401); -100508.
        private static void OpenSlot(Session s, In r)
        {
            int position = r.Short();
            Item item = s.Role.Items.FirstOrDefault(i => i.Position == position);
            if (item == null || item.Stones.Count == SlotDiamonds.Length || s.Role.Diamond < SlotDiamonds[item.Stones.Count])
            {
                return;
            }
            s.Role.Diamond -= SlotDiamonds[item.Stones.Count];
            item.Stones.Add(0);
            s.Send(ShopHandlers.Money(s.Role));
            Send(s, item);
        }

        // 101711: s equipment's position, s stone's position, b slot. One stone goes from the bag into the open, empty
        // slot; -100508 the equipment.
        private static void Inlay(Session s, In r)
        {
            int position = r.Short(), from = r.Short(), slot = r.Byte();
            Item item = s.Role.Items.FirstOrDefault(i => i.Position == position);
            Item stone = s.Role.Bag.FirstOrDefault(i => i.Position == from);
            if (item == null || stone == null || slot >= item.Stones.Count || item.Stones[slot] != 0)
            {
                return;
            }
            item.Stones[slot] = stone.Model;
            Take(s, stone, 1);
            Send(s, item);
        }

        // 101712: s equipment's position, b slot. The slot's stone goes back into the bag; -100508 the equipment.
        private static void TakeOut(Session s, In r)
        {
            int position = r.Short(), slot = r.Byte();
            Item item = s.Role.Items.FirstOrDefault(i => i.Position == position);
            if (item == null || slot >= item.Stones.Count || item.Stones[slot] == 0)
            {
                return;
            }
            BagHandlers.Give(s, item.Stones[slot], 1);
            item.Stones[slot] = 0;
            Send(s, item);
        }

        // 101714: s stone's position, s n. n better stones (BagHandlers.Give) for 3 × n of the stone, taken from its stacks.
        private static void GemMake(Session s, In r)
        {
            int position = r.Short(), n = r.Short();
            Item stone = s.Role.Bag.FirstOrDefault(i => i.Position == position);
            if (stone == null || n < 1 || !BetterStone.TryGetValue(stone.Model, out int better))
            {
                return;
            }
            if (Pay(s, stone.Model, 3 * n))
            {
                BagHandlers.Give(s, better, n);
            }
        }

        // 101715: b n, n × s position: equipment in the bag that smelts (kind 10, grade 4 up, as HKItemDataL.CanSmelting). Each
        // is taken and what its model's decompose_items ("model#count|…") names is given (BagHandlers.Give), as the client's
        // smelting panel previews it.
        private static void Smelt(Session s, In r)
        {
            List<Item> equips = Enumerable.Range(0, r.Byte()).Select(_ => r.Short()).Distinct()
                .Select(p => s.Role.Bag.FirstOrDefault(i => i.Position == p)).ToList();
            if (equips.Count == 0 || equips.Any(i => i == null || Of(i, "kind") != 10 || Of(i, "grade") < 4))
            {
                return;
            }
            equips.ForEach(i => Take(s, i, i.Count));
            foreach (var got in equips.Select(i => BagHandlers.Models[i.Model].TryGetProperty("decompose_items", out var d) ? d.GetString() : "")
                .SelectMany(d => d.Split('|', StringSplitOptions.RemoveEmptyEntries)).Select(p => p.Split('#'))
                .GroupBy(p => int.Parse(p[0]), p => int.Parse(p[1])))
            {
                BagHandlers.Give(s, got.Key, got.Sum());
            }
        }

        // 100515: i item id, b n, n × b index of a property to roll again (the others are locked). The refine stones and
        // the lock stones are taken, the rolled properties kept until saved; -100515: b 1, i item id, b n, n × {b index,
        // b key, i value}; b 0 when the stones are short.
        private static void Refine(Session s, In r)
        {
            int id = r.Int();
            List<int> rolled = Enumerable.Range(0, r.Byte()).Select(_ => (int)r.Byte()).Distinct().ToList();
            Item item = s.Role.Items.FirstOrDefault(i => i.Id == id);
            List<int[]> magic = item == null ? null : MagicOf(item);
            if (magic == null || rolled.Count == 0 || rolled.Any(i => i >= magic.Count))
            {
                return;
            }
            int locks = LockStones[Math.Min(magic.Count - rolled.Count, 3)];
            if (Count(s, RefineStone) < RefineCost || Count(s, LockStone) < locks)
            {
                s.Send(new Out(-100515).Byte(0));
                return;
            }
            Pay(s, RefineStone, RefineCost);
            Pay(s, LockStone, locks);
            item.Rolled = magic.Select(p => (int[])p.Clone()).ToList();
            Out reply = new Out(-100515).Byte(1).Int(id).Byte(rolled.Count);
            foreach (int i in rolled)
            {
                int[] p = item.Rolled[i];
                p[1] = Rolls.Next(MagicRange[p[0]].Min, MagicRange[p[0]].Max + 1);
                reply.Byte(i).Byte(p[0]).Int(p[1]);
            }
            s.Send(reply);
        }

        // 100516: i item id, b save (1) or give up (0). Saved, the rolled properties become the equipment's (-100508), then
        // -100516; either way the roll is dropped.
        private static void RefineSave(Session s, In r)
        {
            int id = r.Int();
            bool save = r.Byte() == 1;
            Item item = s.Role.Items.FirstOrDefault(i => i.Id == id);
            if (item?.Rolled == null)
            {
                return;
            }
            if (save)
            {
                item.Magic = item.Rolled;
                Send(s, item);
                s.Send(new Out(-100516));
            }
            item.Rolled = null;
        }

        // b n × {b key, i value}: the equipment's magic properties, then b n × {b key, i value}: what its strengthen level
        // adds (Strengthened), as every item message ends.
        public static Out Magic(Out o, Item item)
        {
            List<int[]> magic = MagicOf(item);
            o.Byte(magic.Count);
            magic.ForEach(p => o.Byte(p[0]).Int(p[1]));
            List<int[]> added = Strengthened(item.Model, item.Strengthen);
            o.Byte(added.Count);
            added.ForEach(p => o.Byte(p[0]).Int(p[1]));
            return o;
        }

        // {key, value} (int-valued keys, as 9 attack): what strengthening the model to the level adds, from the rows of its
        // position, its level and that strengthen level, the column of its grade; none at level 0, which has no row.
        public static List<int[]> Strengthened(int model, int level)
        {
            JsonElement m = BagHandlers.Models[model];
            string grade = "edcbas"[m.GetProperty("grade").GetInt32() - 1] + "_add_";
            return Stages.Where(r => r.GetProperty("strengthen_grade").GetInt32() == level
                    && r.GetProperty("item_position").GetInt32() == m.GetProperty("equipment_position").GetInt32()
                    && r.GetProperty("item_level").GetInt32() == m.GetProperty("grade_limit").GetInt32())
                .Select(r => new[] { r.GetProperty(grade + "type").GetInt32(), r.GetProperty(grade + "show_value").GetInt32() }).ToList();
        }

        public static List<int[]> MagicOf(Item item)
        {
            return item.Magic ?? (StartMagic.TryGetValue(item.Model, out int[][] start) ? start.Select(p => (int[])p.Clone()).ToList() : new List<int[]>());
        }

        private static int Count(Session s, int model)
        {
            return s.Role.Bag.Where(i => i.Model == model).Sum(i => i.Count);
        }

        // Takes count of the model from its stacks in the bag; false, taking none, when they hold fewer.
        public static bool Pay(Session s, int model, int count)
        {
            if (Count(s, model) < count)
            {
                return false;
            }
            foreach (Item stack in s.Role.Bag.Where(i => i.Model == model).ToList().TakeWhile(_ => count > 0))
            {
                int taken = Math.Min(count, stack.Count);
                count -= taken;
                Take(s, stack, taken);
            }
            return true;
        }

        // Takes count from the stack: -100505 with what is left, or the places used (-100513) and -100502 when none is.
        private static void Take(Session s, Item stack, int count)
        {
            if ((stack.Count -= count) > 0)
            {
                s.Send(new Out(-100505).Short(stack.Position).Short(stack.Count));
                return;
            }
            s.Role.Items.Remove(stack);
            BagHandlers.Size(s);
            s.Send(new Out(-100502).Short(stack.Position));
        }

        // -100508: i id, i model, s position, s count, b strengthen, str stones, the magic and strengthen-added properties.
        private static void Send(Session s, Item item)
        {
            s.Send(Magic(new Out(-100508).Int(item.Id).Int(item.Model).Short(item.Position).Short(item.Count).Byte(item.Strengthen).Str(item.StoneIds), item));
        }
    }
}
