// Stand-in for the Unity engine: scenes registered by the host, by build index and name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();

        public static void Register(int buildIndex, string name, Action build) {
            while (scenes.Count <= buildIndex) scenes.Add((null, null));
            scenes[buildIndex] = (name, build);
        }

        // The scene replaces the current one at the end of the frame.
        public static void LoadScene(string name) => Engine.pending = scenes.FindIndex(s => s.name == name);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) {
            var op = new AsyncOperation { scene = sceneBuildIndex };
            Engine.loads.Add(op);
            return op;
        }
    }
}

namespace UnityEngine {
    // Its progress rises to 0.9 over a few frames; then the scene is loaded and it is done.
    public class AsyncOperation {
        internal int scene;
        public float progress;
        public bool isDone;
    }
}
