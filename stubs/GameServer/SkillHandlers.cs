// Stand-in for the game server's skill and hero handlers: skill upgrades and keys, passive skills, the hero's element, another
// role's details.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class SkillHandlers
    {
        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[100303] = Upgrade;
            handlers[100308] = ChangeKey;
            handlers[100313] = PassiveUpgrade;
            handlers[100605] = ChangeElement;
            handlers[101900] = Details;
        }

        // The base properties of each item (item_model's add_ columns, BagHandlers.Models), keyed as the client's
        // HKItemDataManager reads them.
        private static readonly (string Column, int Key)[] BaseKeys =
        {
            ("add_attack", 9), ("add_defense", 10), ("add_attackspeed", 16), ("add_movespeed", 15), ("add_maxhp", 1), ("add_turned_time", 8),
            ("add_crit", 11), ("add_crit_resistance", 12), ("add_crit_magnification", 13), ("add_crit_magnification_reduction", 14),
        };

        // 101900: i role id, b show type -> -101900: b show type, b online, i id, str name, b occupation, i power, s level,
        // i hp, i attack, i defence, f soul time, 4 × i critical stats, 6 × i element attacks, str worn models, str stones,
        // str strengthen levels, str magic, str base, str runes [show type 1: i minutes off line, i guild money]. Magic and base
        // properties "key|value#…" for each worn model, ',' between them; no runes (the stand-in keeps none).
        private static void Details(Session s, In r)
        {
            int id = r.Int(), type = r.Byte();
            Role role = s.World.Roles.FirstOrDefault(o => o.Id == id);
            if (role == null)
            {
                return;
            }
            Occupation st = role.Stats;
            string magic = string.Join(",", role.Body.Select(i => string.Join("#", EquipHandlers.MagicOf(i).Select(p => p[0] + "|" + p[1]))));
            string bases = string.Join(",", role.Body.Select(i => string.Join("#", BaseKeys.Where(b => BagHandlers.Models[i.Model].TryGetProperty(b.Column, out _))
                .Select(b => b.Key + "|" + BagHandlers.Models[i.Model].GetProperty(b.Column).GetRawText()))));
            bool online = s.World.Sessions.Any(x => x.Role == role);
            Out o = new Out(-101900).Byte(type).Byte(online ? 1 : 0).Int(role.Id).Str(role.Name)
                .Byte(role.Occupation).Int(st.Power).Short(role.Level).Int(st.Hp).Int(st.Atk).Int(st.Def).Float(st.TurnedTime).Int(st.Crt)
                .Int(st.CrtResistance).Int(st.CrtMagnification).Int(st.CrtMagnificationReduction).Int(0).Int(0).Int(0).Int(0).Int(0).Int(0)
                .Str(role.Avatar).Str(role.Stones).Str(role.Strengthen).Str(magic).Str(bases).Str("");
            s.Send(type == 1 ? o.Int(online ? 0 : (int)((World.Now - role.LastSeen) / 60000)).Int(role.Donation) : o);
        }

        // What a skill's next level asks (skill_upgrade: study_level, study_mondy), by that level.
        private static readonly Dictionary<int, (int Level, int Gold)> Costs = new Dictionary<int, (int, int)> { [2] = (1, 400), [3] = (3, 400) };

        // 100303: s skill id. With the role's level and gold the skill goes up a level: -100401 (gold), -100302 (s id, b level, b key);
        // too little gold: -40000 (b 1 a tip, b direction, i -9999 the text given, i 1, str text).
        private static void Upgrade(Session s, In r)
        {
            int id = r.Short();
            int[] skill = s.Role.Skills.FirstOrDefault(k => k[0] == id);
            if (skill != null && Costs.TryGetValue(skill[1] + 1, out var cost) && s.Role.Level >= cost.Level && s.Role.Gold < cost.Gold)
            {
                s.Refused(true, "金币不足");
            }
            else if (skill != null && Costs.TryGetValue(skill[1] + 1, out cost) && s.Role.Level >= cost.Level)
            {
                s.Role.Gold -= cost.Gold;
                skill[1]++;
                s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(1).Int(102).Long(s.Role.Gold));
                Push(s, skill);
            }
        }

        // 100308: s skill id, b key (3-8). The skill takes the key from the one that had it: -100302 for each.
        private static void ChangeKey(Session s, In r)
        {
            int id = r.Short(), key = r.Byte();
            int[] skill = s.Role.Skills.FirstOrDefault(k => k[0] == id);
            if (skill == null || key < 3 || key > 8)
            {
                return;
            }
            foreach (int[] had in s.Role.Skills.Where(k => k[2] == key && k != skill))
            {
                had[2] = 0;
                Push(s, had);
            }
            skill[2] = key;
            Push(s, skill);
        }

        // The key skills a level opens, by occupation (the ones a new role is not given): -100302 for each not yet held.
        private static readonly Dictionary<int, (int Level, int Id)[]> Opens = new Dictionary<int, (int, int)[]>
        {
            [0] = new[] { (2, 1007) }, [100] = new[] { (2, 2011), (2, 2012) }, [101] = new[] { (2, 3007), (2, 3008) },
        };

        public static void Open(Session s)
        {
            foreach (var (level, id) in Opens[s.Role.Occupation].Where(o => o.Level <= s.Role.Level && s.Role.Skills.All(k => k[0] != o.Id)))
            {
                int[] skill = { id, 1, 0 };
                s.Role.Skills.Add(skill);
                Push(s, skill);
            }
        }

        private static void Push(Session s, int[] skill)
        {
            s.Send(new Out(-100302).Short(skill[0]).Byte(skill[1]).Byte(skill[2]));
        }

        // The client's passive skill table (skill_passive.json, copied beside the program): a row for each occupation, passive id
        // and level, with what that level asks.
        private static readonly JsonElement[] PassiveRows = World.Table("skill_passive.json").ToArray();

        // A new role's passives (id -> level): level 1 of its occupation's create_learn rows.
        public static Dictionary<int, int> Learnt(int occupation) => PassiveRows.Where(p => p.GetProperty("occupation_id").GetInt32() == occupation
            && p.GetProperty("create_learn").GetBoolean()).ToDictionary(p => p.GetProperty("id").GetInt32(), p => 1);

        // -100311: b n × {s id, b level}, the role's passives (at login and after an upgrade).
        public static Out Passives(Role role)
        {
            var o = new Out(-100311).Byte(role.Passives.Count);
            foreach (var p in role.Passives)
            {
                o.Short(p.Key).Byte(p.Value);
            }
            return o;
        }

        // 100313: s passive id. Its next level's row asks the hero's level (upgrade_role_level_limit), gold (study_mondy) and
        // items (study_item_id, study_item_num): they are taken and the level raised: -100311, -100313 (s id, b level), -100401
        // (gold), on which the open passive layer redraws. Below the level or short of gold refused with the client's tips (the
        // skill layer's, the soul forms'); at the top level ignored (the client hides the button).
        private static void PassiveUpgrade(Session s, In r)
        {
            int id = r.Short();
            JsonElement next = PassiveRows.FirstOrDefault(p => p.GetProperty("occupation_id").GetInt32() == s.Role.Occupation && p.GetProperty("id").GetInt32() == id
                && s.Role.Passives.TryGetValue(id, out int level) && p.GetProperty("level").GetInt32() == level + 1);
            if (next.ValueKind == JsonValueKind.Undefined)
            {
                return;
            }
            int Of(string column) => next.GetProperty(column).GetInt32();
            if (s.Refused(s.Role.Level < Of("upgrade_role_level_limit"), "无法升级！升级要求角色Lv." + Of("upgrade_role_level_limit"))
                || s.Refused(s.Role.Gold < Of("study_mondy"), "金币不足") || !EquipHandlers.Pay(s, Of("study_item_id"), Of("study_item_num")))
            {
                return;
            }
            s.Role.Gold -= Of("study_mondy");
            s.Role.Passives[id]++;
            s.Send(Passives(s.Role));
            s.Send(new Out(-100313).Short(id).Byte(s.Role.Passives[id]));
            s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(1).Int(102).Long(s.Role.Gold));
        }

        // 100605: b element (1-6, as HKElementPropertyWindow numbers them) -> -100106 (i role id, b element).
        private static void ChangeElement(Session s, In r)
        {
            int element = r.Byte();
            if (element >= 1 && element <= 6)
            {
                s.Role.Element = element;
                s.Send(new Out(-100106).Int(s.Role.Id).Byte(element));
            }
        }
    }
}
