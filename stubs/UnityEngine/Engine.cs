// Not Unity API: the frame loop and the input (click, type, show) of the start and the tests,
// standing in for the Unity player and its pointer.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        // Runs frames for a span of game time: Start, Update, FixedUpdate and coroutines.
        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds - 0.001f; Time.time < end;)
            {
                Time.time += Time.deltaTime;
                foreach (var go in GameObject.All.ToArray())
                {
                    foreach (var component in go.Components.ToArray())
                    {
                        var behaviour = component as MonoBehaviour;
                        if (behaviour == null || !behaviour.enabled || !go.activeInHierarchy) continue;
                        if (!behaviour.Started)
                        {
                            behaviour.Started = true;
                            behaviour.Call("Start");
                        }
                        behaviour.Call("Update");
                        behaviour.Call("FixedUpdate");
                        behaviour.Routines.RemoveAll(MonoBehaviour.Step);
                    }
                }
            }
        }

        static GameObject Find<T>(string name)
        {
            return GameObject.All.Find(g => g.name == name && g.GetComponent<T>() != null && g.activeInHierarchy)
                ?? GameObject.All.Find(g => g.name == name && g.GetComponent<T>() != null);
        }

        // A pointer's click: only on a button that is shown and interactable.
        public static bool Click(string name)
        {
            var go = Find<Button>(name);
            string refused = go == null ? "no button " + name : !go.activeInHierarchy ? name + " is hidden"
                : !go.GetComponent<Button>().interactable ? name + " is not interactable" : null;
            if (refused != null)
            {
                Console.WriteLine(refused);
                return false;
            }
            go.GetComponent<Button>().onClick.Invoke();
            return true;
        }

        public static void Type(string name, string text)
        {
            Find<InputField>(name).GetComponent<InputField>().text = text;
        }

        // Each Text and each SpriteRenderer's sprite on screen as "Name: text": active in the hierarchy,
        // no CanvasGroup above at alpha 0.
        public static List<string> Show()
        {
            var lines = new List<string>();
            foreach (var go in GameObject.All)
            {
                var text = go.GetComponent<Text>();
                var renderer = go.GetComponent<SpriteRenderer>();
                if (!go.activeInHierarchy || !Visible(go.transform)) continue;
                if (text != null && text.text != "") lines.Add(go.name + ": " + text.text);
                if (renderer != null && renderer.sprite != null) lines.Add(go.name + ": " + renderer.sprite.name);
            }
            return lines;
        }

        static bool Visible(Transform transform)
        {
            var group = transform.GetComponent<CanvasGroup>();
            return (group == null || group.alpha > 0) && (transform.parent == null || Visible(transform.parent));
        }
    }
}
