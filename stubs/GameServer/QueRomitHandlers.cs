// Stand-in for the game server's dice dungeon (梅罗密室) handlers: the entry window, the map, the throws and the cells' events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public static class QueRomitHandlers
    {
        // A room's reward: 100 gold, 50 exp and a potion for each room up (room 3: 300, 150, 3); passing room 6 gives buff 6001.
        private const int Coin = 100, Potion = 30001, Buff = 6001;
        // The events a cell can hold: the client's room_task table (copied beside the program), by id; logic_type 3 (EndBox,
        // the room's chest) ends a room, the others fill its cells.
        private const int EndBox = 3, PieceBack = 5, AddDiceNum = 6, PieceForword = 7;
        private static readonly Dictionary<int, JsonElement> Events = World.Table("room_task.json").ToDictionary(r => r.GetProperty("id").GetInt32());
        private static readonly int[] Drawn = Events.Keys.Where(id => Kind(id) != EndBox).ToArray();

        private static int Kind(int id) => Events.TryGetValue(id, out JsonElement e) ? e.GetProperty("logic_type").GetInt32() : -1;
        private static int Value(int id) => int.Parse(Events[id].GetProperty("logic_value").GetString());

        // The cells an event moves the piece: logic_value back or forward, 0 for the other kinds.
        private static int Step(int id) => Kind(id) == PieceBack ? -Value(id) : Kind(id) == PieceForword ? Value(id) : 0;

        private static int Draw(int[] among) => among[Random.Shared.Next(among.Length)];

        // A room's 20 cells, '|'-separated: cells 1-19 each an event drawn from the table, cell 20 the chest. A move that would
        // land on another move is drawn again among the others, so that the piece's moves end.
        private static string Cells()
        {
            int[] cells = Enumerable.Range(0, 19).Select(i => Draw(Drawn)).Append(Events.Keys.First(id => Kind(id) == EndBox)).ToArray();
            for (int i = 0; i < 19; i++)
            {
                int to = i + 1 + Step(cells[i]);
                if (Step(cells[i]) != 0 && to >= 1 && to <= 19 && Step(cells[to - 1]) != 0)
                {
                    cells[i] = Draw(Drawn.Where(id => Step(id) == 0).ToArray());
                }
            }
            return string.Join("|", cells);
        }

        // A throw of the die.
        public static int Die() => Random.Shared.Next(1, 7);

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[101601] = CityInfo;
            handlers[101602] = Map;
            handlers[101603] = Throw;
            handlers[101604] = TriggerFinish;
            handlers[101607] = TriggerParam;
            handlers[101606] = NextRoom;
        }

        // The dice left (-100401, property 7 QUEROMIT_DICE_TIMES).
        public static void SendDice(Session s) => s.Send(new Out(-100401).Byte(1).Int(s.Role.Id).Short(1).Int(7).Int(s.Role.QrDice));

        // 101601 -> the dice left, then -101601 b the room the role is in.
        private static void CityInfo(Session s, In r)
        {
            SendDice(s);
            s.Send(new Out(-101601).Byte(s.Role.QrRoom));
        }

        // Passed: on room 6's cell 20. -101608: bo passed, i the buff it gave.
        private static Out Passed(Role role) => role.QrRoom == 6 && role.QrIndex == 20 ? new Out(-101608).Byte(1).Int(Buff) : new Out(-101608).Byte(0).Int(0);

        // 101602 -> -101608, then -101602: b room, b cell, b next number, s next die's
        // diamonds, str the 20 cells' event ids '|'-separated, b 6 rooms x (i coin, i exp, str items "id|count"), s sixes
        // thrown. The client loads the dungeon's scene.
        private static void Map(Session s, In r)
        {
            Role role = s.Role;
            CityHandlers.Leave(s);
            s.Send(Passed(role));
            var o = new Out(-101602).Byte(role.QrRoom).Byte(role.QrIndex).Byte(role.QrNext).Short(20)
                .Str(Cells()).Byte(6);
            for (int room = 1; room <= 6; room++)
            {
                o.Int(Coin * room).Int(50 * room).Str(Potion + "|" + room);
            }
            s.Send(o.Short(0));
        }

        // 101603: b bet. The die shows the number the client was told; the role moves that far (20 at most), pays a die
        // (-100401) and learns the next number, a new throw: -101603 b the cell it moved to, b next number, s sixes thrown.
        private static void Throw(Session s, In r)
        {
            Role role = s.Role;
            role.QrIndex = Math.Min(20, role.QrIndex + role.QrNext);
            role.QrNext = Die();
            role.QrDice = Math.Max(0, role.QrDice - 1);
            SendDice(s);
            s.Send(new Out(-101603).Byte(role.QrIndex).Byte(role.QrNext).Short(0));
        }

        // 101607: i event id. A piece moving back or forward (logic_value cells) goes there -> -101607 str the cell it reaches.
        private static void TriggerParam(Session s, In r)
        {
            int step = Step(r.Int());
            if (step != 0)
            {
                s.Role.QrIndex = Math.Clamp(s.Role.QrIndex + step, 0, 20);
                s.Send(new Out(-101607).Str(s.Role.QrIndex.ToString()));
            }
        }

        // 101604: s seed, i event id, str its result -> its room's gold, exp and potions paid (-100401 gold, the potions into
        // the bag, TaskHandlers.AddExp), and the dice an AddDiceNum event gives (logic_value), then -101604: i event id, i coin,
        // i exp, str items (on room 6's cell 20 after -101608).
        private static void TriggerFinish(Session s, In r)
        {
            r.Short();
            int id = r.Int(), room = s.Role.QrRoom;
            if (Kind(id) == AddDiceNum)
            {
                s.Role.QrDice += Value(id);
                SendDice(s);
            }
            s.Role.Gold += Coin * room;
            s.Send(ShopHandlers.Money(s.Role));
            BagHandlers.Give(s, Potion, room);
            s.Send(Passed(s.Role));
            s.Send(new Out(-101604).Int(id).Int(Coin * room).Int(50 * room).Str(Potion + "|" + room));
            TaskHandlers.AddExp(s, 50 * room);
        }

        // 101606, asked on cell 20 of rooms 1-5: the role goes up a room to its cell 0 -> -101606 b room, str its 20 cells.
        private static void NextRoom(Session s, In r)
        {
            Role role = s.Role;
            if (role.QrIndex != 20 || role.QrRoom >= 6)
            {
                return;
            }
            role.QrRoom++;
            role.QrIndex = 0;
            s.Send(new Out(-101606).Byte(role.QrRoom).Str(Cells()));
        }
    }
}
