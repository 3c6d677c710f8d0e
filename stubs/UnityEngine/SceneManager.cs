// Stand-in for the game engine: scene loading by build index (the host registers a builder per index).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Loads at the end of the frame; an index with no scene is refused.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (EngineHost.CheckScene(sceneBuildIndex))
                EngineHost.pendingLoad = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = EngineHost.ActiveSceneIndex, name = EngineHost.ActiveSceneName };
        }
    }
}
