// The start: the Unity player's part and no more. Engine scenes are not written, so the objects
// of scene 0 and scene 1 are made here; the logo animation's two events are called in turn.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Build(int index)
    {
        if (index == 0)
        {
            new GameObject("Main Camera").AddComponent<Camera>();
            GameObject game = new GameObject("Game");
            foreach (Type type in new[] { typeof(Initializer), typeof(ManaReso), typeof(Auxiliary), typeof(Bundle), typeof(Logo) })
            {
                game.AddComponent(type);
            }
        }
        else
        {
            foreach (Type type in new[] { typeof(ManaUI), typeof(ManaAudio), typeof(ManaGarden), typeof(ManaCenter), typeof(ManaServer), typeof(ManaSign), typeof(ManaVisit), typeof(ManaMiniGame) })
            {
                new GameObject(type.Name).AddComponent(type);
            }
        }
    }

    // Scene 0 until the bundles are in, the logo's Begin and Finish, and so scene 1.
    public static void Start(string dataPath)
    {
        if (dataPath != null) Application.persistentDataPath = dataPath;
        SceneManager.Build = Build;
        SceneManager.LoadScene(0);
        while (!Bundle.Complete) Engine.Run(Time.deltaTime);
        Logo logo = UnityEngine.Object.FindObjectsOfType<Logo>()[0];
        logo.Begin();
        Engine.Run(1);
        logo.Finish();
        Engine.Run(1);
    }

    // Commands on standard input, one a line; a second of game time after each.
    public static void Main(string[] args)
    {
        Application.quitting += () => Environment.Exit(0);
        Start(args.Length > 0 ? args[0] : null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 3);
            if (words[0] == "quit") break;
            else if (words[0] == "click") Engine.Click(words[1]);
            else if (words[0] == "type") Engine.Type(words[1], words.Length > 2 ? words[2] : "");
            else if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "show") Console.WriteLine(string.Join("\n", Engine.Show()));
            Engine.Run(1);
        }
    }
}
