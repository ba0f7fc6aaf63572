// Stand-in for the game server's mercenary handlers: the list at login, the recruits (one or ten), the fight places, the star
// up, resonance, the level up (exp stones), the skill's level, a skill learnt from a reel, the halo got and raised and the
// merge of ten souls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class MercenHandlers
    {
        // The client's prices (HKGameParam): a common recruit costs gold, a holy one diamonds, ten holy ones at once more
        // diamonds; 4 free common a day.
        private const int CommonGold = 5000, HolyDiamond = 99, HolyTenDiamond = 999, FreeCommonMax = 4;
        // A star up takes star stones (the client's mercen_star_upgrade: 10 for grade 3, that is table id 1001, 20 for
        // grade 4, 1002); the second and third fight places cost 50 and 100 diamonds (MercenGoFight).
        private const int StarStone = 40001;
        private static readonly int[] PlacePrice = { 0, 50, 100 };
        // Resonance: the exp a specialty (item 9566, 9567, 9568) gives, the exp to the next level (mercen_resonance).
        private static readonly Dictionary<int, int> SpecialtyExp = new Dictionary<int, int> { { 9566, 10 }, { 9567, 50 }, { 9568, 100 } };
        private static readonly int[] ResonanceNext = { 100, 200 };
        // Level up: the exp an exp stone gives (item_model num of 9441, 9442, 9443), 100 × level to the next level
        // (mercen_upgrade). The halo: the 冰法师 (1002) comes with halo 1, whose level up takes debris 9451 (mercen_halo:
        // 5 at level 1, 10 at level 2, none past level 3).
        private static readonly Dictionary<int, int> StoneExp = new Dictionary<int, int> { { 9441, 40 }, { 9442, 100 }, { 9443, 300 } };
        private const int HaloDebris = 9451;
        private static readonly int[] HaloNext = { 0, 5, 10 };
        // A halo stone (9448, HKMercenHaloDetail) gives a mercenary without a halo one of mercen_halo's halos at level 1.
        private const int HaloStone = 9448;
        private static readonly int[] Halos = World.Table("mercen_halo.json").Select(h => h.GetProperty("id").GetInt32()).Distinct().ToArray();
        // A reel (9409, HKMercenSkill) teaches a mercenary a skill that its table row lists and it has not learnt.
        private const int Reel = 9409;
        // The spell points a skill's next level takes (mercen_skill: skill, level -> next_level_skill_point).
        private static readonly Dictionary<(int, int), int> SkillPoints = World.Table("mercen_skill.json")
            .ToDictionary(k => (k.GetProperty("id").GetInt32(), k.GetProperty("skill_level").GetInt32()), k => k.GetProperty("next_level_skill_point").GetInt32());
        private static readonly Dictionary<int, int[]> SoulMerge = new Dictionary<int, int[]> { { 9601, new[] { 1001, 10 } }, { 9602, new[] { 1002, 10 } } };
        // The client's mercenary table (mercen.json, copied beside the program): each mercenary's grade and stats by star. A
        // recruit draws one of its rows; every SureHoly-th holy recruit one of the best grade (再招 n 次必得S级).
        private static readonly List<Row> Table = JsonSerializer.Deserialize<Rows>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "mercen.json")),
            new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true }).Datas;
        private const int SureHoly = 10;

        public class Rows { public List<Row> Datas; }
        public class Row { public int Id, Grade, Star, Hp, Attack, Defence, Add_hp, Add_attack, Add_defence; public string Skill; }

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101212] = (s, r) => s.Send(Counters(s.Role));
            handlers[101201] = (s, r) => Recruit(s, 0);
            handlers[101208] = (s, r) => Recruit(s, 1);
            handlers[101216] = (s, r) => Recruit(s, 2);
            handlers[101206] = JoinWar;
            handlers[101203] = StarUp;
            handlers[101215] = BuyPlace;
            handlers[101250] = Resonance;
            handlers[101210] = (s, r) => LevelUp(s, r, false);
            handlers[101202] = (s, r) => LevelUp(s, r, true);
            handlers[101205] = HaloUp;
            handlers[101217] = GetHalo;
            handlers[101204] = UpgradeSpell;
            handlers[101219] = LearnSkill;
            handlers[103802] = Merge;
        }

        // At login -101215 (b fight places open), then -101207: b n × {i id, i table id, b star, s level, b halo,
        // b halo level, b fight place, the stats, b read, i power, exp, next exp, s spell points, str spells, i element,
        // its place in the dungeon (DungeonHandlers.Placed), i resonance, resonance exp}, s n.
        public static void Start(Session s)
        {
            s.Send(new Out(-101215).Byte(s.Role.MercenPlaces));
            var o = new Out(-101207).Byte(s.Role.Mercens.Count);
            foreach (int[] m in s.Role.Mercens)
            {
                Stats(o.Int(m[0]).Int(m[1]).Byte(m[3]).Short(m[6]).Byte(m[8]).Byte(m[9]).Byte(m[2]), m)
                    .Byte(1).Int(Power(m)).Int(m[7]).Int(100 * m[6]).Short(Spell(s.Role, m[0])[1]).Str(Spells(s.Role, m)).Int(0);
                DungeonHandlers.Placed(o, s.Role, m[0]).Int(m[4]).Int(m[5]);
            }
            s.Send(o.Short(s.Role.Mercens.Count));
        }

        // hp, attack, defence, crit, crit resist, crit rate, crit rate resist: the table row of its star's, growing by the
        // row's add_* with the level and the halo.
        internal static Out Stats(Out o, int[] m)
        {
            Occupation st = Grown(m);
            return o.Int(st.Hp).Int(st.Atk).Int(st.Def).Int(0).Int(0).Int(0).Int(0);
        }

        // The power: its stats weighed by power_config as the hero's (Occupation.Power).
        public static int Power(int[] m) => Grown(m).Power;

        // Its hp, attack and defence, held as an occupation's stats.
        internal static Occupation Grown(int[] m)
        {
            int grow = m[6] - 1 + m[9];
            Row row = Table.First(t => t.Id == m[1] && t.Star == m[3]);
            return new Occupation { Hp = row.Hp + row.Add_hp * grow, Atk = row.Attack + row.Add_attack * grow, Def = row.Defence + row.Add_defence * grow };
        }

        // Takes count of the model from a bag stack (the one at the position, if given; -100505 with what is left, the places
        // used (-100513) and -100502 when none is); false without it.
        private static bool Take(Session s, int model, int count, int position = 0)
        {
            Item item = s.Role.Bag.FirstOrDefault(i => i.Model == model && i.Count >= count && (position == 0 || i.Position == position));
            if (item == null)
            {
                return false;
            }
            item.Count -= count;
            if (item.Count == 0)
            {
                s.Role.Items.Remove(item);
                BagHandlers.Size(s);
            }
            s.Send(item.Count == 0 ? new Out(-100502).Short(item.Position) : new Out(-100505).Short(item.Position).Short(item.Count));
            return true;
        }

        // 101210 (the preview) / 101202 (the level up): i id, b n × {b type (0 mercenary, 1 item), i id}: the exp stones'
        // exp added, the level raised while it reaches the next. Preview: -101210 i id, s level, i exp, i next exp. Level
        // up (the stones taken; none without them; a spell point for each level gained): -101202 i id, s level, the stats,
        // i power, i exp, i next exp, str spells, i element, s spell points. The client keeps the level at the hero's.
        private static void LevelUp(Session s, In r, bool made)
        {
            int id = r.Int(), n = r.Byte();
            int[] mercen = s.Role.Mercens.Find(m => m[0] == id);
            var stones = new List<int>();
            for (int i = 0; i < n; i++)
            {
                int type = r.Byte(), model = r.Int();
                if (type == 1 && StoneExp.ContainsKey(model))
                {
                    stones.Add(model);
                }
            }
            if (mercen == null || made && stones.GroupBy(m => m).Any(g => !s.Role.Bag.Any(i => i.Model == g.Key && i.Count >= g.Count())))
            {
                return;
            }
            int level = mercen[6], exp = mercen[7] + stones.Sum(m => StoneExp[m]);
            while (exp >= 100 * level)
            {
                exp -= 100 * level++;
            }
            if (!made)
            {
                s.Send(new Out(-101210).Int(id).Short(level).Int(exp).Int(100 * level));
                return;
            }
            stones.ForEach(m => Take(s, m, 1));
            Spell(s.Role, id)[1] += level - mercen[6];
            mercen[6] = level;
            mercen[7] = exp;
            s.Send(Stats(new Out(-101202).Int(id).Short(level), mercen).Int(Power(mercen)).Int(exp).Int(100 * level).Str(Spells(s.Role, mercen)).Int(0)
                .Short(Spell(s.Role, id)[1]));
        }

        // 101205: i id → the debris taken, the halo a level up: -101205 i id, b halo, b halo level, the stats, i power;
        // none without a halo, past the top or without the debris (the client checks the last two first).
        private static void HaloUp(Session s, In r)
        {
            int id = r.Int();
            int[] mercen = s.Role.Mercens.Find(m => m[0] == id);
            if (mercen == null || mercen[8] == 0 || mercen[9] >= HaloNext.Length || !Take(s, HaloDebris, HaloNext[mercen[9]]))
            {
                return;
            }
            mercen[9]++;
            s.Send(Stats(new Out(-101205).Int(mercen[0]).Byte(mercen[8]).Byte(mercen[9]), mercen).Int(Power(mercen)));
        }

        // 101217: i id, s the halo stone's bag position → the stone taken, a halo drawn at level 1, answered as its raise
        // (-101205); none with a halo or without the stone (the client checks the stone first).
        private static void GetHalo(Session s, In r)
        {
            int id = r.Int(), position = r.Short();
            int[] mercen = s.Role.Mercens.Find(m => m[0] == id);
            if (mercen == null || mercen[8] != 0 || !Take(s, HaloStone, 1, position))
            {
                return;
            }
            mercen[8] = Halos[Random.Shared.Next(Halos.Length)];
            mercen[9] = 1;
            s.Send(Stats(new Out(-101205).Int(id).Byte(mercen[8]).Byte(mercen[9]), mercen).Int(Power(mercen)));
        }

        // 101204: i id, i skill → the spell points of the skill's next level taken, the skill a level up: -101204 b 1 (a
        // level up), i id, s spell points, the stats, i power, str spells; none at the mercenary's level, at the table's
        // last level or without the points (the client checks all three first).
        private static void UpgradeSpell(Session s, In r)
        {
            int id = r.Int(), skill = r.Int();
            int[] mercen = s.Role.Mercens.Find(m => m[0] == id && 80000 + m[1] == skill);
            int[] spell = mercen == null ? null : Spell(s.Role, id);
            if (mercen == null || spell[0] >= mercen[6] || !SkillPoints.ContainsKey((skill, spell[0] + 1)) || spell[1] < SkillPoints[(skill, spell[0])])
            {
                return;
            }
            spell[1] -= SkillPoints[(skill, spell[0]++)];
            s.Send(Stats(new Out(-101204).Byte(1).Int(id).Short(spell[1]), mercen).Int(Power(mercen)).Str(Spells(s.Role, mercen)));
        }

        // 101203: i id, b n × i material mercenaries (none asked) → the stones taken (-100505 / -100502), the star up:
        // -101203 i id, b star, the stats, i element, i power, s spell points. The client checks the stones first.
        private static void StarUp(Session s, In r)
        {
            int id = r.Int();
            int[] mercen = s.Role.Mercens.Find(m => m[0] == id);
            int need = mercen == null || mercen[1] == 1001 ? 10 : 20;
            if (mercen == null || !Take(s, StarStone, need))
            {
                return;
            }
            mercen[3]++;
            s.Send(Stats(new Out(-101203).Int(id).Byte(mercen[3]), mercen).Int(0).Int(Power(mercen)).Short(Spell(s.Role, id)[1]));
        }

        // 101215: the next fight place for diamonds → -101215 b places open, the money; none past the third or without
        // the diamonds (the client checks both first).
        private static void BuyPlace(Session s, In r)
        {
            Role role = s.Role;
            if (role.MercenPlaces >= PlacePrice.Length || role.Diamond < PlacePrice[role.MercenPlaces])
            {
                return;
            }
            role.Diamond -= PlacePrice[role.MercenPlaces++];
            s.Send(new Out(-101215).Byte(role.MercenPlaces));
            s.Send(ShopHandlers.Money(role));
        }

        // 101250: i id, i specialty, b count → the specialties taken (-100505 / -100502), the exp added, the level raised
        // while it reaches the next (up to the table's last): -101250 i id, i resonance level, i resonance exp. The client
        // checks that it has one and that the level is below the top.
        private static void Resonance(Session s, In r)
        {
            int id = r.Int(), model = r.Int(), count = r.Byte();
            int[] mercen = s.Role.Mercens.Find(m => m[0] == id);
            if (mercen == null || !SpecialtyExp.ContainsKey(model) || mercen[4] >= ResonanceNext.Length || !Take(s, model, count))
            {
                return;
            }
            mercen[5] += SpecialtyExp[model] * count;
            while (mercen[4] < ResonanceNext.Length && mercen[5] >= ResonanceNext[mercen[4]])
            {
                mercen[5] -= ResonanceNext[mercen[4]++];
            }
            s.Send(new Out(-101250).Int(id).Int(mercen[4]).Int(mercen[5]));
        }

        // The spells a mercenary knows, "id|level#…": its table row's first skill (81001 for 1001, 81002 for 1002) at its
        // level, then those it learnt from a reel, at level 1.
        internal static string Spells(Role role, int[] mercen)
        {
            return (80000 + mercen[1]) + "|" + Spell(role, mercen[0])[0] + string.Concat(Reels(role, mercen[0]).Select(k => "#" + k + "|1"));
        }

        // The skills a mercenary learnt from a reel.
        private static List<int> Reels(Role role, int id)
        {
            if (!role.MercenReels.TryGetValue(id, out List<int> reels))
            {
                role.MercenReels[id] = reels = new List<int>();
            }
            return reels;
        }

        // 101219: i id, s the reel's bag position, s skill (the request cuts its id to 16 bits) → the reel taken (-100505 /
        // -100502) and the skill, one its table row lists that it has not learnt, learnt at level 1, answered as a skill's
        // level up of type 2 (a skill learnt): -101204 b 2, i id, s spell points, the stats, i power, str spells; none
        // without the reel (the client checks it first).
        private static void LearnSkill(Session s, In r)
        {
            int id = r.Int(), position = r.Short(), skill = r.Short();
            int[] mercen = s.Role.Mercens.Find(m => m[0] == id);
            int learn = mercen == null ? 0 : Table.First(t => t.Id == mercen[1]).Skill.Split('#').Select(int.Parse)
                .FirstOrDefault(k => (short)k == skill && k != 80000 + mercen[1] && !Reels(s.Role, id).Contains(k));
            if (learn == 0 || !Take(s, Reel, 1, position))
            {
                return;
            }
            Reels(s.Role, id).Add(learn);
            s.Send(Stats(new Out(-101204).Byte(2).Int(id).Short(Spell(s.Role, id)[1]), mercen).Int(Power(mercen)).Str(Spells(s.Role, mercen)));
        }

        // A mercenary's skill level (1 when recruited) and spell points.
        private static int[] Spell(Role role, int id)
        {
            if (!role.MercenSpells.TryGetValue(id, out int[] spell))
            {
                role.MercenSpells[id] = spell = new[] { 1, 0 };
            }
            return spell;
        }

        // 101206: i id, b fight place (0 off) → -101206 i id, b place; the one that stood there steps off first.
        private static void JoinWar(Session s, In r)
        {
            int id = r.Int(), place = r.Byte();
            int[] mercen = s.Role.Mercens.Find(m => m[0] == id);
            if (mercen == null)
            {
                return;
            }
            foreach (int[] other in s.Role.Mercens.FindAll(m => place > 0 && m[2] == place && m != mercen))
            {
                other[2] = 0;
                s.Send(new Out(-101206).Int(other[0]).Byte(0));
            }
            mercen[2] = place;
            s.Send(new Out(-101206).Int(id).Byte(place));
        }

        // -101212: b free common recruits used, i s until the next free common one, i s until the free holy one,
        // b holy recruits left before a sure S grade.
        private static Out Counters(Role role)
        {
            return new Out(-101212).Byte(role.FreeRecruits).Int(Seconds(role.FreeCommonAt)).Int(Seconds(role.FreeHolyAt)).Byte(SureHoly - role.HolyRecruits % SureHoly);
        }

        private static int Seconds(long at)
        {
            return (int)Math.Max(0, (at - World.Now) / 1000);
        }

        // Type 0 common (free while the day's free ones last and the wait is over, else gold), 1 holy (free once a day,
        // else diamonds), 2 ten holy ones (diamonds), each drawing a row of the table; refused (none) without the money.
        private static void Recruit(Session s, int type)
        {
            Role role = s.Role;
            long now = World.Now;
            bool paid = false;
            if (type == 0 && role.FreeRecruits < FreeCommonMax && now >= role.FreeCommonAt)
            {
                role.FreeRecruits++;
                role.FreeCommonAt = now + 10 * 60 * 1000;
            }
            else if (type == 1 && now >= role.FreeHolyAt)
            {
                role.FreeHolyAt = now + 24 * 3600 * 1000L;
            }
            else if (type == 0 ? role.Gold >= CommonGold : role.Diamond >= (type == 1 ? HolyDiamond : HolyTenDiamond))
            {
                role.Gold -= type == 0 ? CommonGold : 0;
                role.Diamond -= type == 0 ? 0 : type == 1 ? HolyDiamond : HolyTenDiamond;
                paid = true;
            }
            else
            {
                s.Send(new Out(-101201).Byte(type).Byte(0).Byte(0).Int(0));
                return;
            }
            var drawn = new int[type == 2 ? 10 : 1];
            for (int i = 0; i < drawn.Length; i++)
            {
                role.HolyRecruits += type == 0 ? 0 : 1;
                List<Row> rows = type != 0 && role.HolyRecruits % SureHoly == 0 ? Table.Where(t => t.Grade == Table.Max(m => m.Grade)).ToList() : Table;
                drawn[i] = rows[Random.Shared.Next(rows.Count)].Id;
            }
            Gain(s, type, drawn);
            if (paid)
            {
                s.Send(ShopHandlers.Money(role));
            }
            s.Send(Counters(role));
        }

        // New mercenaries (the 冰法师, 1002, comes with halo 1): -101201 b type (2 ten holy ones, 8 a merge), b n × {i id,
        // i table id, b star, s level, b halo, b halo level, i hp, attack, defence, crit, crit resist, crit rate, crit rate
        // resist, power, next exp, str spells, i element, resonance, resonance exp}, b items, i other items.
        private static void Gain(Session s, int type, params int[] tables)
        {
            var o = new Out(-101201).Byte(type).Byte(tables.Length);
            foreach (int table in tables)
            {
                int halo = table == 1002 ? 1 : 0;
                var mercen = new[] { s.Role.Mercens.Count + 1, table, 0, 1, 0, 0, 1, 0, halo, halo };
                s.Role.Mercens.Add(mercen);
                Stats(o.Int(mercen[0]).Int(mercen[1]).Byte(1).Short(1).Byte(mercen[8]).Byte(mercen[9]), mercen)
                    .Int(Power(mercen)).Int(100).Str(Spells(s.Role, mercen)).Int(0).Int(0).Int(0);
            }
            s.Send(o.Byte(0).Int(0));
        }

        // 103802: i soul → its compose_items (item_model: 10 火枪手之魂 make a 火枪手, 1001; 10 冰法师之魂 a 冰法师, 1002) taken
        // from the bag (-100505 / -100502), the souls left (-103801 i 1, i soul, i count), the mercenary made (-101201 type
        // 8); none without them (the client checks first).
        private static void Merge(Session s, In r)
        {
            int soul = r.Int();
            int[] merge = SoulMerge.GetValueOrDefault(soul);
            if (merge == null || !Take(s, soul, merge[1]))
            {
                return;
            }
            s.Send(new Out(-103801).Int(1).Int(soul).Int(s.Role.Bag.Where(i => i.Model == soul).Sum(i => i.Count)));
            Gain(s, 8, merge[0]);
        }
    }
}
