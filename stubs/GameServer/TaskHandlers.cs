// Stand-in for the game server's task handlers: accept a task, report its progress, hand it in for its reward.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class TaskHandlers
    {
        // The task rows the server checks (as the client's task table): id → {next id, level asked (0: none), exp reward}.
        private static readonly Dictionary<int, int[]> Rows = new Dictionary<int, int[]>
        {
            [1001] = new[] { 1002, 0, 200 },
            [1002] = new[] { 0, 3, 500 },
        };

        private const int CanAccept = 0, Unfinished = 1, NoSubmit = 2, Finished = 3;

        public static void Register(Dictionary<int, Action<Session, In>> handlers)
        {
            handlers[100803] = (s, r) => Step(s, r.Short(), CanAccept, Unfinished);
            handlers[100804] = (s, r) => Step(s, r.Short(), Unfinished, NoSubmit);
            handlers[100805] = (s, r) => Step(s, r.Short(), NoSubmit, Finished);
        }

        // The role's task {id, kind, state, progress} moves from one state to the next; one in another state, or a level
        // task below its level, stays as it is and is sent back unchanged. A finished task gives its exp and the next one.
        private static void Step(Session s, int id, int from, int to)
        {
            int[] task = s.Role.Tasks.Find(t => t[0] == id);
            if (task == null || !Rows.TryGetValue(id, out int[] row))
            {
                return;
            }
            if (task[2] == from && (to != NoSubmit || s.Role.Level >= row[1]))
            {
                task[2] = to;
            }
            s.Send(new Out(-100802).Short(id).Byte(task[2]).Int(task[3]));
            if (task[2] != Finished || to != Finished)
            {
                return;
            }
            s.Role.Tasks.Remove(task);
            s.Role.Exp += row[2];
            if (row[0] != 0)
            {
                s.Role.Tasks.Add(new[] { row[0], task[1], CanAccept, 0 });
                s.Send(new Out(-100802).Short(row[0]).Byte(CanAccept).Int(0));
            }
        }
    }
}
