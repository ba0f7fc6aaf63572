// Stand-in for the game server's trial (试炼之地) handlers: the role's trial state at login, its mercenary places, the fight's
// waves and rune, its skill and skip, its result, and the group-skip cool-down.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class TrialHandlers
    {
        // The trial's level (its GuanQia config), the monster its waves bring (野狼) and the hits the rune takes.
        const int Level = 9001, Monster = 50001, RuneHp = 10;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101501] = SetMercen;
            handlers[101502] = Enter;
            handlers[101505] = Wave;
            handlers[101511] = RuneHit;
            handlers[101508] = Result;
            handlers[101504] = Skip;
            handlers[101510] = Skill;
            handlers[101513] = SkipCoolDown;
        }

        // At login: -101515 b entered before (0: the first time), b entries used, b entries bought, 3 x s best wave (easy,
        // elite, nightmare), 3 x i the mercenary set on each fighting place (0: none). A role that set none has the
        // mercenaries it sent to fight (MercenWindow) on the trial's places. Then its energy (-100401: 5 the most, 6 now).
        public static void Start(Session s)
        {
            Role role = s.Role;
            s.Send(new Out(-100401).Byte(1).Int(role.Id).Short(2).Int(5).Int(role.MaxEnergy).Int(6).Int(role.Energy));
            if (role.TrialMercens.All(id => id == 0))
            {
                foreach (int[] m in role.Mercens.Where(m => m[2] >= 1 && m[2] <= 3))
                {
                    role.TrialMercens[m[2] - 1] = m[0];
                }
            }
            var o = new Out(-101515).Byte(role.TrialBest.Any(b => b > 0) ? 1 : 0).Byte(role.TrialEntries).Byte(role.DiamondBought.GetValueOrDefault(2));
            foreach (int best in role.TrialBest)
            {
                o.Short(best);
            }
            foreach (int id in role.TrialMercens)
            {
                o.Int(id);
            }
            s.Send(o);
        }

        // 101501 b place (1-3), i mercenary (0: take it off) -> -101501 b place, i mercenary.
        private static void SetMercen(Session s, In r)
        {
            int place = r.Byte(), id = r.Int();
            if (place < 1 || place > 3 || (id != 0 && !s.Role.Mercens.Any(m => m[0] == id)))
            {
                return;
            }
            s.Role.TrialMercens[place - 1] = id;
            s.Send(new Out(-101501).Byte(place).Int(id));
        }

        // 101502 b level -> its energy less 5 (-100401), -101502 b level, s the GuanQia config, l when a group was last
        // skipped (ms); an entry is used, and the role is out of the city.
        private static void Enter(Session s, In r)
        {
            Role role = s.Role;
            role.TrialId = r.Byte();
            if (role.TrialId < 1 || role.TrialId > 3 || role.Energy < 5)
            {
                return;
            }
            role.TrialEntries++;
            role.Energy -= 5;
            CityHandlers.Leave(s);
            s.Send(new Out(-100401).Byte(1).Int(role.Id).Short(1).Int(6).Int(role.Energy));
            role.TrialRound = 0;
            role.TrialRune = RuneHp;
            role.TrialPaid.Clear();
            s.Send(new Out(-101502).Byte(role.TrialId).Short(Level).Long(role.TrialSkipped));
        }

        // 101505 s seed, b n x (i mercenary, i attack, i critical, i critical multiple, b attack speed) -> -101505 s wave,
        // b 1 kind x (i monster, b count), b 0 monster drops, b 0 elite drops: wave n brings n + 1 wolves.
        private static void Wave(Session s, In r)
        {
            Role role = s.Role;
            role.TrialRound++;
            s.Send(new Out(-101505).Short(role.TrialRound).Byte(1).Int(Monster).Byte(role.TrialRound + 1).Byte(0).Byte(0));
        }

        // 101511: the rune was hit -> -101511 b the hits it takes still (0: it breaks, the fight ends).
        private static void RuneHit(Session s, In r)
        {
            s.Role.TrialRune = Math.Max(0, s.Role.TrialRune - 1);
            s.Send(new Out(-101511).Byte(s.Role.TrialRune));
        }

        // 101508 s seed, b type (0 settled, 1 left), l time (ms), i n x (i item, i num) -> -101508 b level, b the type (0: the
        // result window), s waves cleared (a left fight not its last wave), i exp, i best-wave exp, b entries used; the role
        // gains the exp: 100, and 50 a wave cleared. Its money goes with it (-100401): the client counts the diamonds its
        // skills took in the fight itself until then (HKShiLianManager.useDiamondForClearCD).
        private static void Result(Session s, In r)
        {
            Role role = s.Role;
            r.Short();
            int type = r.Byte(), cleared = Math.Max(0, role.TrialRound - type), exp = 100 + 50 * cleared;
            role.TrialBest[role.TrialId - 1] = Math.Max(role.TrialBest[role.TrialId - 1], cleared);
            TaskHandlers.AddExp(s, exp);
            s.Send(ShopHandlers.Money(role));
            s.Send(new Out(-101508).Byte(role.TrialId).Byte(type).Short(cleared).Int(exp).Int(0).Byte(role.TrialEntries));
        }

        // 101513 -> -101513 l seconds until a group may be skipped again: the level's jump_group_cooltime after the last skip.
        private static void SkipCoolDown(Session s, In r)
        {
            long left = s.Role.TrialSkipped == 0 ? 0 : Row("shilian_model.json", s.Role.TrialId).GetProperty("jump_group_cooltime").GetInt32()
                - (World.Now - s.Role.TrialSkipped) / 1000;
            s.Send(new Out(-101513).Long(Math.Max(0, left)));
        }

        // 101504 b type (0 the skip button's cool-down over; the fight's button starts each entry over, so 1, for diamonds,
        // never comes) -> the waves up to the level's best less its jump_reduce_group (shilian_model) counted cleared, and
        // -101504 b that wave, b 0 kinds of items (the waves drop none).
        private static void Skip(Session s, In r)
        {
            Role role = s.Role;
            role.TrialRound = role.TrialBest[role.TrialId - 1] - Row("shilian_model.json", role.TrialId).GetProperty("jump_reduce_group").GetInt32();
            role.TrialSkipped = World.Now;
            s.Send(new Out(-101504).Byte(role.TrialRound).Byte(0));
        }

        // 101510 b type (0 its cool-down over, 1 cleared for diamonds), b skill, s cool-down, s param, s lasting -> for
        // diamonds the skill's next price in its skill_diamond (shilian_skill) taken; -101510 b skill, b type, b its uses
        // for diamonds in this fight, s 0: the client's HKRandom is never seeded (Init has no caller), so its draws are 0.
        private static void Skill(Session s, In r)
        {
            Role role = s.Role;
            int type = r.Byte(), id = r.Byte();
            role.TrialPaid.TryGetValue(id, out int paid);
            if (type == 1)
            {
                role.Diamond -= Row("shilian_skill.json", id).GetProperty("skill_diamond").GetString().Split(',').Select(int.Parse).ElementAt(paid);
                role.TrialPaid[id] = ++paid;
            }
            s.Send(new Out(-101510).Byte(id).Byte(type).Byte(paid).Short(0));
        }

        private static System.Text.Json.JsonElement Row(string table, int id) => World.Table(table).First(t => t.GetProperty("id").GetInt32() == id);
    }
}
