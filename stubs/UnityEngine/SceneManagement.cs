// Stand-in for UnityEngine.SceneManagement: there are no scene files, so loading a scene asks the
// host's builder (set by the player) to make its objects; they wake once all are made.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public static class SceneManager
    {
        /// <summary>Builds the named scene's objects; the host program sets it.</summary>
        public static Action<string> sceneBuilder;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuilder == null) throw new InvalidOperationException("No scene builder: the host has not set SceneManager.sceneBuilder.");
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in EngineHost.Roots())
                    if (!root.dontDestroyOnLoad) Object.Destroy(root);
            }
            var before = new HashSet<GameObject>(EngineHost.Roots());
            var made = new List<GameObject>();
            using (EngineHost.Loading())
            {
                sceneBuilder(sceneName);
                foreach (GameObject go in EngineHost.Roots())
                    if (!before.Contains(go)) made.Add(go);
            }
            foreach (GameObject root in made) EngineHost.Awaken(root);
        }
    }
}
