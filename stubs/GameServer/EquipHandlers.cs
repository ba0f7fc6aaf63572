// Stand-in for the game server's equipment handlers: putting an item from the bag on and taking a worn one off.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class EquipHandlers
    {
        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[100506] = Move;
        }

        // 100506: s from, s to. From the bag to worn place `to` (1-11), swapping what is worn there; or, with to 0, a worn
        // item to the first free place of the bag. -100506: i model A, s A from, s A to, s 0, i model B, s B from, s B to,
        // s 0 (A 0 when only B moves); then -100513 the bag's size.
        private static void Move(Session s, In r)
        {
            int from = r.Short(), to = r.Short();
            Item item = s.Role.Items.FirstOrDefault(i => i.Position == from);
            if (item == null || (from >= 12 ? to < 1 || to > 11 : to != 0))
            {
                return;
            }
            Item worn = s.Role.Body.FirstOrDefault(i => i.Position == to);
            if (to == 0)
            {
                to = Enumerable.Range(12, s.World.Data.BagSize).FirstOrDefault(p => s.Role.Items.All(i => i.Position != p));
                if (to == 0)
                {
                    return;
                }
            }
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
            s.Send(reply.Int(item.Model).Short(from).Short(to).Short(0));
            s.Send(new Out(-100513).Byte(2).Short(s.Role.Bag.Count()).Short(s.World.Data.BagSize));
        }
    }
}
