// The start: runs the server stand-in, points the game at it, loads the scene and runs frames in
// real time, taking the player's commands one a line from standard input (end of input quits).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Starts the game on the given save folder, as the phone would: the server, the device, the
    /// scene. A new folder is a new install.
    /// </summary>
    public static GameServer start(string saveDir)
    {
        Engine.reset(saveDir);
        GameServer server = new GameServer(saveDir);
        server.start();
        server.pointGameAtServer();
        UnityPlayerActivity.install();
        Engine.loadScene(Scene.build);
        return server;
    }

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        GameServer server = start(Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save");
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        float last = 0;
        float waitUntil = 0;
        while (!Engine.quitRequested)
        {
            Thread.Sleep(15);
            float now = (float)clock.Elapsed.TotalSeconds;
            Engine.step(now - last);
            last = now;
            if (now < waitUntil)
            {
                continue;
            }
            if (lines.TryTake(out string command))
            {
                string[] words = command.Trim().Split(' ', 2);
                if (words[0] == "quit")
                {
                    break;
                }
                if (words[0] == "wait")
                {
                    waitUntil = now + float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
                    continue;
                }
                Console.Write(Commands.execute(command));
            }
            else if (lines.IsCompleted)
            {
                break;
            }
        }
        server.stop();
    }
}
