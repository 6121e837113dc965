using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's part, as Unity plays it: creates the game's context, starts it and steps frames until
/// "quit", the end of input or Application.Quit. Each line typed is a button pressed for one frame.
/// </summary>
internal static class Program
{
    const float FrameTime = 1f / 30f;

    static void Main()
    {
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Enqueue(line.Trim());
            lines.Enqueue("quit");
        });
        reader.IsBackground = true;

        GameContext context = new GameContext();
        context.OnContextCreated();
        context.OnContextInitialized();
        Console.WriteLine("Game started. Type a button name to press it for one frame, or quit.");
        reader.Start();

        while (!Application.isQuitting)
        {
            string line;
            if (lines.TryDequeue(out line))
            {
                if (line == "quit")
                    break;
                if (line.Length > 0)
                    Input.PressButton(line);
            }
            PlayerLoop.Step(FrameTime);
            Thread.Sleep((int)(FrameTime * 1000f));
        }

        context.OnContextDestroyed();
        Console.WriteLine("Game stopped.");
    }
}
