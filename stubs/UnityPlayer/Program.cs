// Stands in for the Unity player (the host program): it registers what each scene holds, loads
// "main", runs frames at 30 per second and takes typed commands on standard input (see README).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("main");
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        long frames = 0;
        float waitLeft = 0f;
        while (!Engine.QuitRequested)
        {
            // Frames keep pace with real time so that replies from the network have time to come.
            long due = (long)(clock.Elapsed.TotalSeconds / Engine.FrameTime);
            if (frames >= due)
            {
                Thread.Sleep(2);
                continue;
            }
            Engine.Step();
            frames++;
            if (waitLeft > 0f)
            {
                waitLeft -= Engine.FrameTime;
                continue;
            }
            if (lines.IsCompleted) break;
            if (lines.TryTake(out string command))
            {
                try
                {
                    if (!Commands.Run(command, ref waitLeft)) break;
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
        }
        return 0;
    }
}
