// The start: a console host playing the engine's part. It builds the hall scene, registers the
// "Game" scene, passes typed commands on as the engine would (see HostInput) and runs frames until
// Application.Quit or the end of its input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        bool ended = false;
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            ended = true;
        });
        reader.IsBackground = true;
        reader.Start();

        HallScene.Build();
        while (!Engine.QuitRequested)
        {
            string line;
            if (lines.TryDequeue(out line))
            {
                HostInput.Run(line);
                continue;
            }
            if (ended)
            {
                break;
            }
            Engine.Frame();
            Thread.Sleep(20);
        }
    }
}
