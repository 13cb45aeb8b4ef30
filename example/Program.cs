using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads the menu and runs a frame for each line of standard input until the input ends
/// or the game quits. With --vr a headset is present.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Contains("--vr"));
        for (string line; !EngineHost.quit && (line = Console.ReadLine()) != null;)
        {
            Host.Run(line);
        }
    }
}
