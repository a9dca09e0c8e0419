using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds the game as the start does (stubs/Player's Scenes), after every static of the engine
// and the game is back at its first value (collections new and empty), as in a new process.
public static class Game
{
    public static string Folder(string player)
    {
        return Path.Combine(Path.GetTempPath(), "garden-tests", player);
    }

    private static Dictionary<FieldInfo, object> firstValues;

    public static void Start(string player = "a", bool keepData = false)
    {
        if (!keepData && Directory.Exists(Folder(player))) Directory.Delete(Folder(player), true);
        if (firstValues == null)
        {
            firstValues = new[] { typeof(GameObject), typeof(ManaUI), typeof(Scenes) }.SelectMany(t => t.Assembly.GetTypes())
                .Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (var pair in firstValues)
        {
            bool collection = pair.Value is System.Collections.ICollection && !(pair.Value is Array);
            pair.Key.SetValue(null, collection ? Activator.CreateInstance(pair.Value.GetType()) : pair.Value);
        }
        Scenes.Start(Folder(player));
    }

    // Started, with the sign-in gift taken and its panel closed: the main screen.
    public static void Main(string player = "a", bool keepData = false)
    {
        Start(player, keepData);
        Click("Ba_Confirm", "Bb_Get", "Bb_Confirm");
    }

    // Each click as typed at the start: the click, then a second of game time.
    public static void Click(params string[] names)
    {
        foreach (string name in names)
        {
            Engine.Click(name);
            Engine.Run(1);
        }
    }

    public static bool Shows(string line)
    {
        return Engine.Show().Contains(line);
    }

    public static bool Active(string name)
    {
        return ManaReso.Get(name).gameObject.activeInHierarchy;
    }

    public static string Data(string key)
    {
        return ManaData.GetPlayerString(key);
    }

    // The stand-in servers run while the action does.
    public static void WithServers(Action action)
    {
        Servers.Start();
        try
        {
            action();
        }
        finally
        {
            Servers.Stop();
        }
    }

    // What the speakers and the share service write while the action runs.
    public static string Output(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }
}
