// Stand-in for the game server's trial (试炼之地) handlers: the role's trial state at login and the group-skip cool-down.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class TrialHandlers
    {
        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101513] = SkipCoolDown;
        }

        // At login: -101515 b entered before (0: the first time), b entries used, b entries bought, 3 x s best wave (easy,
        // elite, nightmare), 3 x i the mercenary set on each fighting place (0: none). Nothing enters a trial yet.
        public static void Start(Session s)
        {
            var o = new Out(-101515).Byte(0).Byte(0).Byte(0);
            for (int i = 0; i < 3; i++)
            {
                o.Short(0);
            }
            for (int i = 0; i < 3; i++)
            {
                o.Int(0);
            }
            s.Send(o);
        }

        // 101513 -> -101513 l seconds until a group may be skipped again: none was skipped, so 0.
        private static void SkipCoolDown(Session s, In r)
        {
            s.Send(new Out(-101513).Long(0));
        }
    }
}
