// Stand-in for the game server's daily sign-in: a day (or a total of days) of the client's sign table claimed once a role.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class SignHandlers
    {
        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[102402] = Sign;
        }

        // 102402: s sign id. A second claim of the same id is not answered.
        private static void Sign(Session s, In r)
        {
            short id = r.Short();
            if (s.Role.Signed.Contains(id))
            {
                Console.WriteLine("[" + s.Id + "] sign " + id + ": already signed");
                return;
            }
            s.Role.Signed.Add(id);
            s.Send(new Out(-102402).Short(id));
        }
    }
}
