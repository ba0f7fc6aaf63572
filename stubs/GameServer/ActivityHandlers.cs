// Stand-in for the game server's welfare and activity campaigns and the growth fund: the tabs, each tab's rows, a reward claimed once a role.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class ActivityHandlers
    {
        // The tabs: type (1 welfare, 2 activity, 3 the resource download), welfare_type, name, style of its rows (4 the growth fund).
        private static readonly (int Type, int WelfareType, string Name, int Style)[] Tabs = { (1, 2, "成长基金", 4), (2, 5, "等级礼包", 2), (3, 50, "下载资源", 1) };
        // The rows: id, welfare_type, text, level reached (the value), gold, diamonds.
        private static readonly (int Id, int WelfareType, string Text, int Level, int Gold, int Diamond)[] Rows =
        {
            (501, 5, "等级达到1级", 1, 1000, 0), (502, 5, "首次登录", 1, 0, 20), (503, 5, "等级达到10级", 10, 5000, 0),
            (201, 2, "等级达到10级", 10, 0, 300), (202, 2, "等级达到20级", 20, 0, 500),
            (500000, 50, "下载完整资源", 1, 500, 20)
        };
        // The in-game promotion, when the world has one (the game parameter open_recommend_win then lists its window, 148):
        // title, background, model type (2 a monster), the model's place (from 1), scale, the monster's id, its offset "x#y#z".
        private static readonly (string Title, string Back, int Type, int Place, float Scale, string Model, string Offset) Ad =
            ("新的对手已出现", "Ad_Back_1", 2, 1, 1f, "50001", "0#0#0");
        // The growth fund: id, VIP level, price in diamonds.
        private const int FundId = 1, FundVip = 1, FundPrice = 500;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            // The tabs and the fund are pushed with the role's starting state.
            Action<Session, In> roleInfo = handlers[100006];
            handlers[100006] = (s, r) => { roleInfo(s, r); Start(s); };
            handlers[103303] = (s, r) => s.Send(TabRows(s.Role, r.Byte()));
            handlers[103302] = Claim;
            handlers[103601] = BuyFund;
        }

        // -103301: b 0 (all tabs), b n × {b type, b welfare_type, str name, b time_type, str pic1, b tip}; -103601 the fund; with a
        // promotion, -100011 its window listed and -103901 the promotion: str title, str background, b model type, b place,
        // f scale, str model, str offset.
        private static void Start(Session s)
        {
            Out o = new Out(-103301).Byte(0).Byte(Tabs.Length);
            foreach (var t in Tabs)
            {
                o.Byte(t.Type).Byte(t.WelfareType).Str(t.Name).Byte(1).Str("").Byte(0);
            }
            s.Send(o);
            s.Send(Fund());
            if (s.World.Promotion)
            {
                s.Send(new Out(-100011).Short(1).Str("open_recommend_win").Str("148#0#1-200#0-20"));
                s.Send(new Out(-103901).Str(Ad.Title).Str(Ad.Back).Byte(Ad.Type).Byte(Ad.Place).Float(Ad.Scale).Str(Ad.Model).Str(Ad.Offset));
            }
        }

        // -103601: b id, b VIP level, i price, str desc, str buy_desc, b percentage.
        private static Out Fund() => new Out(-103601).Byte(FundId).Byte(FundVip).Int(FundPrice).Str("购买成长基金, 等级达到即可领取钻石").Str("返还钻石").Byte(200);

        // -103303: b n × the fields of HKWelfareData in C103303's order; the progress is the role's level (0 in an unbought fund).
        private static Out TabRows(Role role, int welfareType)
        {
            var tab = Tabs.First(t => t.WelfareType == welfareType);
            var rows = Rows.Where(w => w.WelfareType == welfareType).ToList();
            Out o = new Out(-103303).Byte(rows.Count);
            foreach (var w in rows)
            {
                bool fund = tab.Style == 4;
                o.Int(w.Id).Byte(tab.Type).Byte(w.WelfareType).Str(tab.Name).Str(fund ? "" : "达到条件即可领取").Long(w.Level).Str(w.Text)
                    .Int(w.Gold).Int(w.Diamond).Int(0).Str("").Str("").Byte(1).Str("长期有效").Byte(tab.Style).Str("").Str("").Long(0)
                    .Long(fund && !role.FundBought ? 0 : role.Level).Byte(role.ActivityClaimed.Contains(w.Id) ? 1 : 0);
            }
            return o;
        }

        // 103302: i row id. A row claimed before, not reached, or of an unbought fund is not answered.
        private static void Claim(Session s, In r)
        {
            int id = r.Int();
            Role role = s.Role;
            var w = Rows.FirstOrDefault(x => x.Id == id);
            if (w.Id == 0 || role.ActivityClaimed.Contains(id) || role.Level < w.Level || (w.WelfareType == 2 && !role.FundBought))
            {
                Console.WriteLine("[" + s.Id + "] activity reward " + id + ": refused");
                return;
            }
            role.ActivityClaimed.Add(id);
            role.Gold += w.Gold;
            role.Diamond += w.Diamond;
            s.Send(ShopHandlers.Money(role));
            s.Send(new Out(-103302).Int(id));
        }

        // 103601: b fund id. Bought once, for its price in diamonds; then the fund and its rows again.
        private static void BuyFund(Session s, In r)
        {
            r.Byte();
            Role role = s.Role;
            if (role.FundBought || role.Diamond < FundPrice)
            {
                Console.WriteLine("[" + s.Id + "] growth fund: refused");
                return;
            }
            role.FundBought = true;
            role.Diamond -= FundPrice;
            s.Send(ShopHandlers.Money(role));
            s.Send(Fund());
            s.Send(TabRows(role, 2));
        }
    }
}
