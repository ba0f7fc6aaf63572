// The host that plays Unity's part: loads the first level, runs the frames at 30 a second of real time, and between
// frames runs the commands typed on standard input (the touch screen and the display): show, click, type, drag, touch, wait,
// quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    const float FrameTime = 1f / 30f;

    public static void Main()
    {
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Levels.Start();
        var clock = Stopwatch.StartNew();
        int waiting = 0;
        // Each frame is a thirtieth of a second (Application.targetFrameRate is 30), and starts no sooner in real time,
        // so that a line of wait N lets the same game time pass on any machine.
        for (long frame = 0; !EngineLoop.quitRequested; frame++)
        {
            EngineLoop.RunFrame(FrameTime);
            if (waiting > 0)
            {
                waiting--;
            }
            else if (lines.TryTake(out string line))
            {
                try
                {
                    waiting = Run(line.Trim());
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
            else if (lines.IsCompleted)
            {
                break;
            }
            int left = (int)((frame + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (left > 0)
            {
                Thread.Sleep(left);
            }
        }
        // Scripts get OnApplicationQuit; the socket's threads end with the process.
        Application.Quit();
        Environment.Exit(0);
    }

    // Runs one command; gives the frames to wait before the next.
    static int Run(string line)
    {
        Console.WriteLine("> " + line);
        // A "#" at the start or after a space begins a comment.
        int comment = line.StartsWith("#") ? 0 : line.IndexOf(" #");
        line = comment < 0 ? line : line.Substring(0, comment).Trim();
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "":
                return 0;
            case "show":
                foreach (string root in rest == "" ? Levels.UIRoots : new[] { rest })
                {
                    Console.Write(UIDisplay.Show(root));
                }
                // A given object's place in the world (a name over a hero follows the hero).
                if (UIDisplay.Find(rest) != null)
                {
                    Console.WriteLine(rest + "  at " + UIDisplay.Find(rest).transform.position);
                }
                return 0;
            case "click":
                GameObject target = UIDisplay.Find(rest);
                if (target == null)
                {
                    Console.WriteLine("no active object " + rest);
                }
                UICamera.Tap(target);
                return 0;
            case "type":
                // The path may hold spaces: the shortest start of the line that names an input is the path.
                for (int i = rest.IndexOf(' '); ; i = rest.IndexOf(' ', i + 1))
                {
                    string path = i < 0 ? rest : rest.Substring(0, i);
                    GameObject go = UIDisplay.Find(path);
                    if (go != null && go.GetComponent<UIInput>() != null)
                    {
                        go.GetComponent<UIInput>().value = i < 0 ? "" : rest.Substring(i + 1);
                        // The typing ends as a phone keyboard's Done ends it: NGUI's UIInput runs its onSubmit.
                        EventDelegate.Execute(go.GetComponent<UIInput>().onSubmit);
                        return 0;
                    }
                    if (i < 0)
                    {
                        Console.WriteLine("no active input at the start of " + rest);
                        return 0;
                    }
                }
            case "drag":
                // drag X Y N: the on-screen joystick held at axis (X right, Y up, -1..1) for N frames.
                string[] axis = rest.Split(' ');
                var stick = (EasyJoystick)UnityEngine.Object.FindObjectOfType(typeof(EasyJoystick));
                if (stick == null || axis.Length != 3)
                {
                    Console.WriteLine(stick == null ? "no joystick shown" : "drag X Y FRAMES");
                    return 0;
                }
                stick.Drag(new Vector2(float.Parse(axis[0]), float.Parse(axis[1])), int.Parse(axis[2]));
                return 0;
            case "touch":
                // touch PATH [PATH2] N: a finger on the world object at PATH, where the main camera sees it, for N frames (and
                // sliding to PATH2's place when given).
                int last = rest.LastIndexOf(' ');
                GameObject[] touched = last < 0 ? null : Touched(rest.Substring(0, last));
                if (touched == null || Camera.main == null || !int.TryParse(rest.Substring(last + 1), out int held))
                {
                    Console.WriteLine("touch PATH [PATH2] FRAMES: no active object or no main camera");
                    return 0;
                }
                Input.Touch(Camera.main.WorldToScreenPoint(touched[0].transform.position), Camera.main.WorldToScreenPoint(touched[1].transform.position), held);
                return 0;
            case "wait":
                return int.TryParse(rest, out int frames) ? Math.Max(frames - 1, 0) : 0;
            case "quit":
                Application.Quit();
                return 0;
            default:
                Console.WriteLine("commands: show [PATH], click PATH, type PATH TEXT, drag X Y N, touch PATH [PATH2] N, wait N, quit");
                return 0;
        }
    }

    // PATH, or PATH PATH2 split at the first space that leaves two objects' paths (either may hold spaces).
    static GameObject[] Touched(string paths)
    {
        GameObject whole = UIDisplay.Find(paths);
        if (whole != null)
        {
            return new[] { whole, whole };
        }
        for (int i = paths.IndexOf(' '); i > 0; i = paths.IndexOf(' ', i + 1))
        {
            GameObject from = UIDisplay.Find(paths.Substring(0, i)), to = UIDisplay.Find(paths.Substring(i + 1));
            if (from != null && to != null)
            {
                return new[] { from, to };
            }
        }
        return null;
    }
}
