// Stand-in for Unity's events and scene manager (UnityEngine.CoreModule): listeners called in order,
// and a scene change that only announces the unloaded scene. Not the engine.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray()) listener();
        }

        internal UnityEvent Copy()
        {
            var copy = new UnityEvent();
            copy._listeners.AddRange(_listeners);
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene { name = "main" };

        public static event UnityAction<Scene> sceneUnloaded;

        /// <summary>Unloads the active scene, which raises sceneUnloaded, and makes the named one active.</summary>
        public static void LoadScene(string sceneName)
        {
            Scene old = _active;
            _active = new Scene { name = sceneName };
            sceneUnloaded?.Invoke(old);
        }
    }
}
