// Stand-in for the Unity engine: the UI components, UnityEvent, the scene list and the event system's
// click, as far as the game's scripts and the example host call them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build's scene list: the host registers one builder a scene.
        /// </summary>
        public static Action[] scenes = new Action[0];
        static int? pending;

        /// <summary>
        /// At the end of the frame every object of the scene is destroyed and scene index is built.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void LoadPending()
        {
            if (pending is not int index) return;
            pending = null;
            Engine.roots.ToList().ForEach(Engine.Kill);
            Engine.invokes.Clear();
            scenes[index]();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public static class EventSystem
    {
        /// <summary>
        /// Clicks the Button of the active object called name; false where there is none.
        /// </summary>
        public static bool Click(string name)
        {
            var button = GameObject.Find(name)?.GetComponent<UI.Button>();
            button?.onClick.Invoke();
            return button != null;
        }
    }
}
