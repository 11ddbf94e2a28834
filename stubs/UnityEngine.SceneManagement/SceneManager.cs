// Stand-in for UnityEngine.SceneManagement: scenes are not written; loading one ends the current scene and raises sceneLoaded.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene s_Active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        /// <summary>On the next frame: ends the current scene (roots not kept by DontDestroyOnLoad), raises sceneLoaded, completes.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var operation = new AsyncOperation();
            EngineLoop.beforeFrame.Add(() => Load(sceneName, mode, operation));
            return operation;
        }

        private static void Load(string sceneName, LoadSceneMode mode, AsyncOperation operation)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
                }
            }
            s_Active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(s_Active, mode);
            operation.Complete();
        }

        internal static void Reset()
        {
            s_Active = new Scene();
        }
    }
}
