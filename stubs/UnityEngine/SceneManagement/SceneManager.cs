// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are not files; LoadScene and LoadSceneAsync build
// the scene with the builder that the program's start registered with EngineHost.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return EngineHost.ActiveScene; }

        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestLoad(EngineHost.SceneByIndex(sceneBuildIndex), null); }
        public static void LoadScene(string sceneName) { EngineHost.RequestLoad(EngineHost.SceneByName(sceneName), null); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadAsync(EngineHost.SceneByName(sceneName)); }

        static AsyncOperation LoadAsync(EngineHost.SceneEntry scene)
        {
            var op = new AsyncOperation();
            EngineHost.RequestLoad(scene, op);
            return op;
        }
    }
}
