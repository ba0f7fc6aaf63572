// Stand-in for the publisher's web servers and the game server: starts both on 127.0.0.1.
// Settings (environment variables): HKWebPort (default 8080), HKGamePort (default 9000), HKPromotion (1: the in-game
// promotion is pushed at login), HKLeiTai (1: LeiTai is open and invites a role entering the city).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main()
        {
            var game = new SocketServer(Setting("HKGamePort", 9000), new World { Promotion = Setting("HKPromotion", 0) == 1, LeiTai = Setting("HKLeiTai", 0) == 1 });
            game.Start();
            var web = new WebServer(Setting("HKWebPort", 8080), game.World, game.Port);
            web.Start();
            Console.WriteLine("game server on 127.0.0.1:" + game.Port + ", web servers on 127.0.0.1:" + web.Port
                + " (client: HTTP_PROXY=http://127.0.0.1:" + web.Port + ")");
            Thread.Sleep(Timeout.Infinite);
        }

        private static int Setting(string name, int fallback)
        {
            int value;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out value) ? value : fallback;
        }
    }
}
