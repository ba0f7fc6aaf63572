// Stand-in for the game server's gift-code handler (sent from the settings window): a code gives its items once a role,
// and the answer comes back as a tip.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class SettingHandlers
    {
        // The gift codes: {item model, count}.
        private static readonly Dictionary<string, int[]> Codes = new Dictionary<string, int[]>
        {
            ["WELCOME"] = new[] { 30001, 5 },
            ["LUCKY"] = new[] { 30002, 10 },
            ["FORGE"] = new[] { 10302, 1 },
            ["REEL"] = new[] { 9409, 1 },
            ["STAR"] = new[] { 40001, 20 },
        };
        // The items' names: the client's item_model table (copied beside the program), by model.
        private static readonly Dictionary<int, string> Names = World.Table("item_model.json")
            .ToDictionary(r => r.GetProperty("id").GetInt32(), r => r.GetProperty("name_i18n").GetString());

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[102101] = GiftCode;
        }

        // 102101: str code. Into the bag as a shop buy pushes it; the result as -40000 with the invalid code (-9999), whose one
        // parameter is the text of the tip.
        private static void GiftCode(Session s, In r)
        {
            string code = r.Str().ToUpperInvariant();
            string text;
            if (!Codes.TryGetValue(code, out int[] gift))
            {
                text = "兑换码无效";
            }
            else if (!s.Role.UsedCodes.Add(code))
            {
                text = "兑换码已使用";
            }
            else
            {
                BagHandlers.Give(s, gift[0], gift[1]);
                text = "兑换成功：" + Names[gift[0]] + " ×" + gift[1];
            }
            s.Send(new Out(-40000).Byte(1).Byte(0).Int(-9999).Int(1).Str(text));
        }
    }
}
