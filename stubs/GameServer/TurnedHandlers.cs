// Stand-in for the game server's soul form (灵魂双生, 变身) handlers: the forms at login, choosing a form for a column, its upgrade, an open form's skills.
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
        private const int Columns = 2, ExpPerTry = 50, ExpPerLevel = 100, TopLevel = 3;

        // The client's skill table (skill.json, copied beside the program): a form's skills are the rows of its occupation_id,
        // each on its skill_key, once the form has a column.
        private static readonly List<Row> Skill = JsonSerializer.Deserialize<Rows>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "skill.json")),
            new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true, PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower }).Datas;

        public class Rows { public List<Row> Datas; }
        public class Row { public int Id, OccupationId, SkillKey; }

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[105002] = Upgrade;
            handlers[105003] = SetColumn;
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
                rows.ForEach(x => o.Short(x.Id).Byte(1).Byte(x.SkillKey));
                s.Send(o);
            }
        }

        // 105003 b column (1-based), b form -> -105004 b column, b form, s row id, i exp, i power; a taken column, a chosen
        // form or a column not open is ignored.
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
            Skills(s, form);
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

        // The power a chosen form adds: 100 a level.
        private static int Power(int[] f) => f[0] == 0 ? 0 : f[1] % 100 * 100;
    }
}
