// Stand-in for Unity's scene hand-over (UnityEngine.SceneManagement): the scenes are not written, so
// the host registers a builder for each scene name, and a load runs it on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;

        public static string activeSceneName { get; private set; }
        public static event Action<string> sceneLoaded;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            return new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            Load(name);
        }

        // Every root not kept by DontDestroyOnLoad goes, then the scene's builder makes the new one.
        internal static void Load(string sceneName)
        {
            foreach (GameObject root in Engine.roots.Where(r => !r.kept).ToList()) Engine.DestroyNow(root);
            activeSceneName = sceneName;
            builders[sceneName]();
            if (sceneLoaded != null) sceneLoaded(sceneName);
        }

        internal static void Reset()
        {
            pending = null;
            activeSceneName = null;
        }
    }
}
