using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's scene is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example as the program does and feeds it input lines.</summary>
static class Play
{
    static readonly StringWriter output = new StringWriter();

    public static void Menu(bool vr = false)
    {
        Console.SetOut(output);
        EngineHost.MoveMouse(Vector3.zero);
        Host.Start(vr);
    }

    public static void Gallery(bool vr = false)
    {
        Menu(vr);
        Lines("Alpha2", "wait 0.3");
    }

    /// <summary>Runs the lines and returns what they printed.</summary>
    public static string Lines(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines) Host.Run(line);
        return output.ToString();
    }

    public static GameObject Obj(string name) => Host.Find(name);
    public static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    public static UIGalleryControl Control => Get<UIGalleryControl>("Gallery");
}
