// Plain stand-in for Unity's UI, events and scenes (not Unity): only the members the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) if (call != null) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
        /// <summary>
        /// Does nothing here; Unity marks the graphic's layout for rebuilding.
        /// </summary>
        public void SetLayoutDirty() { }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class ContentSizeFitter : Behaviour { }

    public class Outline : Behaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Not Unity API: engine scenes are not written, so the start hands in the code that
        // creates each scene's objects.
        public static Action<int> Build;

        /// <summary>
        /// The scene is built at once and earlier objects stay. Unity in Single mode unloads the
        /// old scene and finishes loading in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Build(sceneBuildIndex);
            if (sceneLoaded != null) sceneLoaded(new Scene { buildIndex = sceneBuildIndex }, LoadSceneMode.Single);
        }
    }
}
