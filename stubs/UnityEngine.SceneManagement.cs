// Stand-in for Unity's scene management (UnityEngine.SceneManagement): the host registers a builder for each
// scene name; LoadScene replaces the current scene at the start of the next frame. Static fields stay.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        /// <summary>
        /// Every root whatever the scene, unlike Unity, which gives only this scene's roots.
        /// </summary>
        public GameObject[] GetRootGameObjects() => SceneManager.roots.ToArray();
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string pending, active;

        public static void Register(string name, Action builder) => builders[name] = builder;
        public static void LoadScene(string name) => pending = name;
        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            var name = pending;
            pending = null;
            if (!builders.TryGetValue(name, out var builder))
            {
                Debug.LogError($"Scene '{name}' is not registered");
                return;
            }
            active = name;
            Engine.Build(builder);
        }
    }
}
