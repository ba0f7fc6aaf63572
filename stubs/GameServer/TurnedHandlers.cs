// Stand-in for the game server's soul form (灵魂双生, 变身) handlers: the forms at login, choosing a form for a column, its upgrade, an open form's skills
// and their upgrade, and turning in the scenes whose turns go through the server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class TurnedHandlers
    {
        // Columns open to a form, and the exp one upgrade adds (a level row takes 100, the last row is level 3).
        public const int Columns = 2;
        private const int ExpPerTry = 50, ExpPerLevel = 100, TopLevel = 3;

        // The client's skill table (skill.json, copied beside the program): a form's skills are the rows of its occupation_id,
        // each on its skill_key, once the form has a column.
        private static readonly List<Row> Skill = JsonSerializer.Deserialize<Rows>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "skill.json")),
            new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true, PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower }).Datas;

        public class Rows { public List<Row> Datas; }
        public class Row { public int Id, OccupationId, SkillKey; }

        // The client's skill_upgrade table (copied beside the program): a skill's row for each level, with what that level asks.
        private static readonly JsonElement[] UpgradeRows = World.Table("skill_upgrade.json").ToArray();

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[105002] = Upgrade;
            handlers[105003] = SetColumn;
            handlers[105005] = SkillUpgrade;
            handlers[100906] = Turn;
        }

        // 100906 i state: the hero turns into a form, or back (PvP, world boss, guild boss and rift scenes) -> -100906 bo isMe,
        // i sprite id, i state, b start type, to the sender alone (no other role's hero is shown in those scenes): its own hero
        // turns into the state it sent, at start type 1 as a turn on the client's own.
        private static void Turn(Session s, In r)
        {
            s.Send(new Out(-100906).Byte(1).Int(s.Role.Id).Int(r.Int()).Byte(1));
        }

        // At login: -105001 b n x {b form, s row id, i exp, b column, i power added}, b n x {b column, str its condition};
        // -105007 b columns open.
        public static void Start(Session s)
        {
            var o = new Out(-105001).Byte(s.Role.Forms.Count);
            foreach (var f in s.Role.Forms)
            {
                o.Byte(f.Key).Short(f.Value[1]).Int(f.Value[2]).Byte(f.Value[0]).Int(Power(f.Value));
            }
            o.Byte(6 - Columns);
            for (int c = Columns + 1; c <= 6; c++)
            {
                o.Byte(c).Str("角色等级达到" + c * 10 + "级");
            }
            s.Send(o);
            s.Send(new Out(-105007).Byte(Columns));
            foreach (var f in s.Role.Forms.Where(f => f.Value[0] != 0))
            {
                Skills(s, f.Key);
            }
        }

        // -100301 b n x {s id, b level, b key}: an open form's skills join the hero's.
        private static void Skills(Session s, int form)
        {
            List<Row> rows = Skill.Where(x => x.OccupationId == form).ToList();
            if (rows.Count > 0)
            {
                var o = new Out(-100301).Byte(rows.Count);
                rows.ForEach(x => o.Short(x.Id).Byte(Level(s.Role, x.Id)).Byte(x.SkillKey));
                s.Send(o);
            }
        }

        // 105003 b column (1-based), b form -> -105004 b column, b form, s row id, i exp, i power, then -100302 (s id, b level,
        // b key) for each of the form's skills: the push by which the client unlocks a form's skill in its soul form window
        // (SkillUnLock), the only one that unlocks a skill the window's panel already holds locked (the form it drew first).
        // A taken column, a chosen form or a column not open is ignored.
        private static void SetColumn(Session s, In r)
        {
            int column = r.Byte(), form = r.Byte();
            var forms = s.Role.Forms;
            if (column < 1 || column > Columns || !forms.TryGetValue(form, out int[] f) || f[0] != 0 || forms.Values.Any(x => x[0] == column))
            {
                return;
            }
            f[0] = column;
            s.Send(new Out(-105004).Byte(column).Byte(form).Short(f[1]).Int(f[2]).Int(Power(f)));
            foreach (Row x in Skill.Where(x => x.OccupationId == form))
            {
                s.Send(new Out(-100302).Short(x.Id).Byte(Level(s.Role, x.Id)).Byte(x.SkillKey));
            }
        }

        // 105002 b form, b auto -> -105002 b 0, b form, s row id, i exp, i power: the exp grows, a full bar is the next level.
        private static void Upgrade(Session s, In r)
        {
            if (!s.Role.Forms.TryGetValue(r.Byte(), out int[] f) || f[0] == 0 || f[1] % 100 >= TopLevel)
            {
                return;
            }
            f[2] += ExpPerTry;
            if (f[2] >= ExpPerLevel)
            {
                f[1]++;
                f[2] = 0;
            }
            s.Send(new Out(-105002).Byte(0).Byte(f[1] / 100).Short(f[1]).Int(f[2]).Int(Power(f)));
        }

        // A form's skill's level: 1 until it is raised.
        public static int Level(Role role, int skill) => role.FormSkills.TryGetValue(skill, out int level) ? level : 1;

        // 105005: i skill id. A chosen form's skill goes up a level by its next skill_upgrade row, which asks the form's star
        // (study_level), gold (study_mondy) and the form's material (study_turned_item_num of 9415 for forms 1-3, 9414 for 4-6),
        // and the hero's level above the skill's, as the client's skill panel reads them: they are taken, -100401 (gold) and
        // -105005 (s id, b level). Below the hero's level or short of gold or material refused with the client's tips; at the
        // top level or below the star ignored (the panel shows the star it asks).
        private static void SkillUpgrade(Session s, In r)
        {
            int id = r.Int();
            Row skill = Skill.FirstOrDefault(x => x.Id == id);
            if (skill == null || !s.Role.Forms.TryGetValue(skill.OccupationId, out int[] f) || f[0] == 0)
            {
                return;
            }
            int level = Level(s.Role, id), material = skill.OccupationId > 3 ? 9414 : 9415;
            JsonElement next = UpgradeRows.FirstOrDefault(u => u.GetProperty("id").GetInt32() == id && u.GetProperty("level").GetInt32() == level + 1);
            int Of(string column) => next.GetProperty(column).GetInt32();
            if (next.ValueKind == JsonValueKind.Undefined || f[1] % 100 < Of("study_level")
                || s.Refused(level >= s.Role.Level, "技能等级不能超过主角等级") || s.Refused(s.Role.Gold < Of("study_mondy"), "金币不足")
                || s.Refused(!EquipHandlers.Pay(s, material, Of("study_turned_item_num")), material == 9414 ? "圣灵精华不足" : "恶灵遗物不足"))
            {
                return;
            }
            s.Role.Gold -= Of("study_mondy");
            s.Role.FormSkills[id] = level + 1;
            s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(1).Int(102).Long(s.Role.Gold));
            s.Send(new Out(-105005).Short(id).Byte(level + 1));
        }

        // The power a chosen form adds: 100 a level.
        private static int Power(int[] f) => f[0] == 0 ? 0 : f[1] % 100 * 100;
    }
}
