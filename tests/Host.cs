/*
 * Runs commands in order through Program.Command with Console output caught in a StringWriter, and
 * restores the console even when a command throws; tests run one at a time because the console and
 * the engine state are static.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays typed commands through the example host and returns what they wrote.
/// </summary>
public static class Host
{
    public static string Do(params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands) Program.Command(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Get(string path) => Program.Find(path);

    public static T Get<T>(string path) => Program.Find(path).GetComponent<T>();
}
