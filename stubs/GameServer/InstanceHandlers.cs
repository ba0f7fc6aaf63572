// Stand-in for the game server's instance handlers: entering an instance, the hero's skills echoed, the hero's death and
// its one revive, leaving with a grade and rewards, a timed-out instance tried again, the sweep and the branch instance's
// quick clear, and going back to the city.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class InstanceHandlers
    {
        // The instances the stand-in knows: map id -> the level (stage) it opens, its scene, and the coin and exp of a win
        // (the hard branch stage 1102's wolves attack the hero).
        private static readonly Dictionary<int, (short stage, string scene, int coin, int exp)> Instances = new Dictionary<int, (short, string, int, int)>
        {
            [4001] = (1001, "HKInstance_C1S1", 100, 50),
            [4101] = (1101, "HKInstance_C1S1", 200, 80),
            [4102] = (1102, "HKInstance_C1S1", 400, 160),
        };

        // The client's instance_model rows (copied beside the program), read for an entry's energy (cost_physical) and the
        // day's entries (daily_limit).
        private static readonly Dictionary<int, JsonElement> Models = World.Table("instance_model.json").ToDictionary(m => m.GetProperty("id").GetInt32());

        // The sweep's ticket (扫荡卷), one a run.
        private const int Ticket = 9411;

        // The pass time (s) within which a win earns its time star: time_3 of the client's instance_stars rows (copied beside
        // the program), by instance.
        private static readonly Dictionary<int, int> StarTimes = World.Table("instance_stars.json").ToDictionary(t => t.GetProperty("id").GetInt32(), t => t.GetProperty("time_3").GetInt32());

        // The damage taken within which a win earns its third star.
        private const int StarHurt = 1000;

        // The chapter star boxes (instance_stars_box.json): box id -> the instances of its chapter, the stars it needs, its gold
        // and its item.
        private static readonly Dictionary<int, (int[] instances, int stars, int gold, int item, int count)> StarBoxes = new Dictionary<int, (int[], int, int, int, int)>
        {
            [101] = (new[] { 4001 }, 3, 1000, 30001, 2),
            [102] = (new[] { 4001 }, 6, 2000, 30002, 2),
        };

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101101] = Enter;
            handlers[100902] = PlaySkill;
            handlers[101102] = Leave;
            handlers[101105] = BackToCity;
            handlers[101113] = HeroDead;
            handlers[101109] = Reborn;
            handlers[101108] = TryAgain;
            handlers[101110] = QuickAttack;
            handlers[101114] = QuickClear;
            handlers[101115] = TakeStarBox;
            handlers[101117] = GuildRecords;
            handlers[101118] = BestPass;
        }

        // -101103 at login and after a win: s n x (s id, b passed, b show state, b grade, b entries, b quick clears); every
        // instance the stand-in knows is open, with the best grade the role won in it.
        public static void Start(Session s)
        {
            var o = new Out(-101103).Short(Instances.Count);
            foreach (int id in Instances.Keys)
            {
                s.Role.Grades.TryGetValue(id, out int grade);
                s.Role.Entries.TryGetValue(id, out int entries);
                s.Role.QuickClears.TryGetValue(id, out int cleared);
                o.Short(id).Byte(grade > 0 ? 1 : 0).Byte(0).Byte(grade).Byte(entries).Byte(cleared);
            }
            s.Send(o);
            // -101116: s n x i the star boxes taken.
            o = new Out(-101116).Short(s.Role.StarBoxes.Count);
            foreach (int box in s.Role.StarBoxes)
            {
                o.Int(box);
            }
            s.Send(o);
        }

        // 101115: i box id -> its gold and item, then -101115 i id; a box taken before or whose chapter has too few stars is
        // not answered.
        private static void TakeStarBox(Session s, In r)
        {
            int id = r.Int();
            int stars = 0;
            if (StarBoxes.TryGetValue(id, out var box))
            {
                foreach (int instance in box.instances)
                {
                    s.Role.Grades.TryGetValue(instance, out int grade);
                    stars += grade;
                }
            }
            if (stars == 0 || stars < box.stars || !s.Role.StarBoxes.Add(id))
            {
                Console.WriteLine("[" + s.Id + "] star box " + id + ": refused");
                return;
            }
            s.Role.Gold += box.gold;
            BagHandlers.Give(s, box.item, box.count);
            s.Send(ShopHandlers.Money(s.Role));
            s.Send(new Out(-101115).Int(id));
        }

        // 101101: s instanceId, s configId -> its energy taken (-100401), then s mapId, s stageId, str scene, 5 empty drop
        // groups; refused for want of energy. An unknown instance gets an empty scene name, which the client refuses.
        private static void Enter(Session s, In r)
        {
            short map = r.Short();
            r.Short();
            (short stage, string scene, int coin, int exp) known;
            Instances.TryGetValue(map, out known);
            if (known.scene != null && !PayEnergy(s, map))
            {
                return;
            }
            s.Role.Instance = known.scene == null ? (short)0 : map;
            s.Role.Deaths = 0;
            CityHandlers.Leave(s);
            s.Send(new Out(-101101).Short(map).Short(known.stage).Str(known.scene ?? "").Byte(0).Byte(0).Byte(0).Byte(0).Byte(0));
        }

        // 100902: i spellId, sb targetType, i targetId, f yAngle -> -100902 from the hero, at the skill's level (a form's skill's
        // as TurnedHandlers keeps it).
        private static void PlaySkill(Session s, In r)
        {
            int spell = r.Int();
            byte targetType = r.Byte();
            int target = r.Int();
            float angle = r.Float();
            int[] learnt = s.Role.Skills.Find(k => k[0] == spell);
            s.Send(new Out(-100902).Byte(1).Int(s.Role.Id).Int(spell).Byte(targetType).Int(target).Float(angle).Int(learnt == null ? TurnedHandlers.Level(s.Role, spell) : learnt[1]));
        }

        // 101102: s seed, b passed, [s time, i injured, b deaths, s combo, b n x (i id, i num)], i spellId, i interval ->
        // the grade (a star for the win, one for the time, one for little damage taken; 0 when lost), the rewards added, b 1
        // when the pass is the stage's new fastest, and the fastest pass as 101118 gives it (b 1, str role, str guild, s time).
        private static void Leave(Session s, In r)
        {
            r.Short();
            bool passed = r.Byte() == 1;
            int grade = 0, coin = 0, exp = 0;
            bool record = false;
            (short stage, string scene, int coin, int exp) known;
            if (passed && Instances.TryGetValue(s.Role.Instance, out known))
            {
                short time = r.Short();
                int injured = r.Int();
                r.Byte();
                r.Short();
                int picked = r.Byte();
                for (int i = 0; i < picked; i++)
                {
                    s.World.AddToBag(s.Role, r.Int(), r.Int());
                }
                grade = 1 + (time <= StarTimes[s.Role.Instance] ? 1 : 0) + (injured <= StarHurt ? 1 : 0);
                coin = known.coin;
                exp = known.exp;
                s.Role.Gold += coin;
                s.Send(ShopHandlers.Money(s.Role));
                s.Role.Grades.TryGetValue(s.Role.Instance, out int best);
                s.Role.Grades[s.Role.Instance] = Math.Max(best, grade);
                record = !(Fastest(s.World, s.Role.Instance) is Role held) || time < held.PassTimes[s.Role.Instance];
                s.Role.PassTimes[s.Role.Instance] = s.Role.PassTimes.TryGetValue(s.Role.Instance, out int fastest) ? Math.Min(fastest, time) : time;
            }
            s.Role.Entries.TryGetValue(s.Role.Instance, out int entered);
            s.Role.Entries[s.Role.Instance] = ++entered;
            Role holder = Fastest(s.World, s.Role.Instance);
            Guild guild = holder == null ? null : GuildHandlers.Of(s.World, holder.Id);
            var reply = new Out(-101102).Short(s.Role.Instance).Byte(grade).Byte(entered).Int(coin).Int(exp).Int(StarTimes.GetValueOrDefault(s.Role.Instance))
                .Byte(record ? 1 : 0).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0).Byte(holder == null ? 0 : 1);
            if (holder != null)
            {
                reply.Str(holder.Name).Str(guild?.Name ?? "").Short(holder.PassTimes[s.Role.Instance]);
            }
            s.Send(reply);
            if (grade > 0)
            {
                TaskHandlers.AddExp(s, exp);
                Start(s);
            }
        }

        // The role holding an instance's fastest pass, or null.
        private static Role Fastest(World w, int instance)
        {
            return w.Roles.Where(o => o.PassTimes.ContainsKey(instance)).OrderBy(o => o.PassTimes[instance]).FirstOrDefault();
        }

        // 101117 -> -101117 s n x s the instances whose fastest pass a member of the role's guild holds.
        private static void GuildRecords(Session s, In r)
        {
            Guild guild = s.World.Guilds.FirstOrDefault(g => g.Places.ContainsKey(s.Role.Id));
            List<int> held = Instances.Keys.Where(id => guild != null && Fastest(s.World, id) is Role o && guild.Places.ContainsKey(o.Id)).ToList();
            var reply = new Out(-101117).Short(held.Count);
            held.ForEach(id => reply.Short(id));
            s.Send(reply);
        }

        // 101118: s instance -> -101118 s instance, b 1 and its fastest pass (str role, i guild id, str guild, s time), or b 0.
        private static void BestPass(Session s, In r)
        {
            short id = r.Short();
            Role best = Fastest(s.World, id);
            var reply = new Out(-101118).Short(id).Byte(best == null ? 0 : 1);
            if (best != null)
            {
                Guild guild = s.World.Guilds.FirstOrDefault(g => g.Places.ContainsKey(best.Id));
                reply.Str(best.Name).Int(guild?.Id ?? 0).Str(guild?.Name ?? "").Short(best.PassTimes[id]);
            }
            s.Send(reply);
        }

        // 101113: the hero died in the instance (no answer).
        private static void HeroDead(Session s, In r)
        {
            s.Role.Deaths++;
        }

        // 101109: i deadSpriteId -> the revive's diamonds (game param instance_reborm_diamond) paid (-100401) and -101109
        // (the hero revived) after its first death in the instance; later deaths get none.
        private static void Reborn(Session s, In r)
        {
            r.Int();
            int cost = int.Parse(s.World.Data.GameParams["instance_reborm_diamond"]);
            if (s.Role.Instance != 0 && s.Role.Deaths == 1 && s.Role.Diamond >= cost)
            {
                s.Role.Diamond -= cost;
                s.Send(ShopHandlers.Money(s.Role));
                s.Send(new Out(-101109));
            }
        }

        // 101108: the timed-out instance tried again -> its energy (cost_physical) taken (-100401), its deaths forgotten and
        // -101108 (the client loads the level again); refused for want of energy.
        private static void TryAgain(Session s, In r)
        {
            Role role = s.Role;
            if (role.Instance == 0 || !PayEnergy(s, role.Instance))
            {
                return;
            }
            role.Deaths = 0;
            s.Send(new Out(-101108));
        }

        // An instance's energy (cost_physical) taken and sent (-100401); false, with the client's tip, for want of it.
        private static bool PayEnergy(Session s, int instance)
        {
            Role role = s.Role;
            int cost = Models.TryGetValue(instance, out JsonElement model) ? model.GetProperty("cost_physical").GetInt32() : 0;
            if (s.Refused(role.Energy < cost, "体力值不足" + cost + "，无法进入"))
            {
                return false;
            }
            role.Energy -= cost;
            s.Send(new Out(-100401).Byte(1).Int(role.Id).Short(1).Int(6).Int(role.Energy));
            return true;
        }

        // 101110: s instance, s config, b runs -> for each run its energy (-100401) and a 扫荡卷 used, the win's coin
        // (-100401) and exp given, an entry counted; -101110 s instance, b entries today, b runs x (b index, i exp, i coin,
        // b 0 items). Refused below level 10, under three stars, past the day's entries, for want of energy or 扫荡卷.
        private static void QuickAttack(Session s, In r)
        {
            Role role = s.Role;
            short id = r.Short();
            r.Short();
            int runs = r.Byte();
            role.Entries.TryGetValue(id, out int entered);
            role.Grades.TryGetValue(id, out int grade);
            List<Item> tickets = role.Bag.Where(i => i.Model == Ticket).ToList();
            if (!Instances.TryGetValue(id, out var known) || !Models.TryGetValue(id, out JsonElement model) || runs < 1
                || s.Refused(role.Level < 10, "10级开启扫荡功能") || s.Refused(grade < 3, "关卡未达到三星")
                || s.Refused(entered + runs > model.GetProperty("daily_limit").GetInt32(), "副本进入次数已达上限")
                || s.Refused(role.Energy < model.GetProperty("cost_physical").GetInt32() * runs, "体力不足")
                || s.Refused(tickets.Sum(i => i.Count) < runs, "扫荡卷不足"))
            {
                return;
            }
            role.Energy -= model.GetProperty("cost_physical").GetInt32() * runs;
            s.Send(new Out(-100401).Byte(1).Int(role.Id).Short(1).Int(6).Int(role.Energy));
            int need = runs;
            foreach (Item stack in tickets.TakeWhile(_ => need > 0))
            {
                int taken = Math.Min(need, stack.Count);
                BagHandlers.Take(s, stack, taken);
                need -= taken;
            }
            role.Gold += known.coin * runs;
            s.Send(ShopHandlers.Money(role));
            TaskHandlers.AddExp(s, known.exp * runs);
            role.Entries[id] = entered += runs;
            var reply = new Out(-101110).Short(id).Byte(entered).Byte(runs);
            for (int i = 0; i < runs; i++)
            {
                reply.Byte(i).Int(known.exp).Int(known.coin).Byte(0);
            }
            s.Send(reply);
        }

        // 101114: s instance, s config -> the next quick clear's diamonds (count_diamond's doom column) paid, the win's coin
        // (-100401) and exp given; -101114 s instance, b quick clears today, i exp, i coin, b 0 items. Refused below the VIP
        // level of game param mrzf_moppingup_vip_level, past the VIP row's entries (count_mrzf) or for want of diamonds.
        private static void QuickClear(Session s, In r)
        {
            Role role = s.Role;
            short id = r.Short();
            r.Short();
            role.Entries.TryGetValue(id, out int entered);
            role.QuickClears.TryGetValue(id, out int cleared);
            int vip = int.Parse(s.World.Data.GameParams["mrzf_moppingup_vip_level"]);
            int price = VipHandlers.Price("doom", cleared + 1);
            if (!Instances.TryGetValue(id, out var known) || s.Refused(VipHandlers.Level(role) < vip, "Vip" + vip + "开启快速通关功能")
                || s.Refused(entered + cleared >= VipHandlers.RowOf(role).count_mrzf || price < 0, "副本进入次数已用完！")
                || s.Refused(role.Diamond < price, "钻石数量不足"))
            {
                return;
            }
            role.Diamond -= price;
            role.Gold += known.coin;
            role.QuickClears[id] = ++cleared;
            s.Send(ShopHandlers.Money(role));
            TaskHandlers.AddExp(s, known.exp);
            s.Send(new Out(-101114).Short(id).Byte(cleared).Int(known.exp).Int(known.coin).Byte(0));
        }

        // 101105: f x, y, z, i window -> -100005 into the city where the role was (error code 0: the heartbeat runs already).
        private static void BackToCity(Session s, In r)
        {
            s.Role.Instance = 0;
            r.Float();
            r.Float();
            r.Float();
            float[] p = s.Role.Position;
            s.Send(new Out(-100005).Byte(0).Int(1).Float(p[0]).Float(p[1]).Float(p[2]).Int(r.Int()));
        }
    }
}
