// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): scenes are build actions registered by the host;
// LoadScene destroys the scene objects not kept by DontDestroyOnLoad, then builds the scene (Awake after it is built).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        private static readonly Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();

        /// <summary>Not Unity: what building the scene of this build index does.</summary>
        public static void RegisterScene(int buildIndex, Action build)
        {
            s_Scenes[buildIndex] = build;
        }

        /// <summary>At once outside a frame; called during a frame, at the end of that frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (EngineLoop.s_InFrame)
                EngineLoop.s_PendingScene = sceneBuildIndex;
            else
                LoadNow(sceneBuildIndex);
        }

        internal static void LoadNow(int _BuildIndex)
        {
            Action build;
            if (!s_Scenes.TryGetValue(_BuildIndex, out build))
            {
                Debug.LogError("Scene with build index " + _BuildIndex + " couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (GameObject go in EngineLoop.s_GameObjects.ToArray())
            {
                if (!go.e_Destroyed && !go.e_IsAsset && !go.e_DontDestroy && ReferenceEquals(go.transform.parent, null))
                    EngineLoop.DestroyNow(go);
            }
            EngineLoop.s_AwakeHold++;
            try
            {
                build();
            }
            finally
            {
                EngineLoop.s_AwakeHold--;
            }
            EngineLoop.RefreshAll();
        }

        internal static void EngineClear()
        {
            s_Scenes.Clear();
        }
    }
}
