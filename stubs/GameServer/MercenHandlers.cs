// Stand-in for the game server's mercenary handlers: the recruit window's free counters and the common / holy recruits.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class MercenHandlers
    {
        // The client's prices (HKGameParam): a common recruit costs gold, a holy one diamonds; 4 free common a day.
        private const int CommonGold = 5000, HolyDiamond = 99, FreeCommonMax = 4;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101212] = (s, r) => s.Send(Counters(s.Role));
            handlers[101201] = (s, r) => Recruit(s, 0);
            handlers[101208] = (s, r) => Recruit(s, 1);
        }

        // -101212: b free common recruits used, i s until the next free common one, i s until the free holy one,
        // b holy recruits left before a sure S grade.
        private static Out Counters(Role role)
        {
            return new Out(-101212).Byte(role.FreeRecruits).Int(Seconds(role.FreeCommonAt)).Int(Seconds(role.FreeHolyAt)).Byte(10);
        }

        private static int Seconds(long at)
        {
            return (int)Math.Max(0, (at - World.Now) / 1000);
        }

        // Type 0 common (free while the day's free ones last and the wait is over, else gold), 1 holy (free once a day,
        // else diamonds): the common one brings table id 1001, the holy one 1002; refused (none) without the money.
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
            else if (type == 0 ? role.Gold >= CommonGold : role.Diamond >= HolyDiamond)
            {
                role.Gold -= type == 0 ? CommonGold : 0;
                role.Diamond -= type == 1 ? HolyDiamond : 0;
                paid = true;
            }
            else
            {
                s.Send(new Out(-101201).Byte(type).Byte(0).Byte(0).Int(0));
                return;
            }
            var mercen = new[] { role.Mercens.Count + 1, type == 0 ? 1001 : 1002 };
            role.Mercens.Add(mercen);
            // b type, b n × {i id, i table id, b star, s level, b halo, b halo level, i hp, attack, defence, crit,
            // crit resist, crit rate, crit rate resist, power, next exp, str spells, i element, resonance, resonance exp},
            // b items, i other items.
            s.Send(new Out(-101201).Byte(type).Byte(1).Int(mercen[0]).Int(mercen[1]).Byte(1).Short(1).Byte(0).Byte(0)
                .Int(500).Int(50).Int(20).Int(0).Int(0).Int(0).Int(0).Int(300).Int(100).Str("").Int(0).Int(0).Int(0).Byte(0).Int(0));
            if (paid)
            {
                s.Send(ShopHandlers.Money(role));
            }
            s.Send(Counters(role));
        }
    }
}
