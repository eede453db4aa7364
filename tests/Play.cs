using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the scenes are shared state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's own commands and scenes, and returns what they print.
static class Play
{
    public static string Run(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, Host.Run));
    }

    public static string Capture(Action action)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }
}
