// Stand-in for UnityEngine.SceneManagement. Scenes are named by the build list in
// BuildScenes.txt; loading one destroys the objects of the one before and starts it empty, since
// the engine's scenes are not part of the game's scripts. The load happens at the end of the
// frame, as in Unity.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }

        /// <summary>The objects at the top of the scene's hierarchy, active or not.</summary>
        public GameObject[] GetRootGameObjects()
        {
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(EngineHost.SceneObjects(), go => go.transform.parent == null));
        }
    }

    public static class SceneManager
    {
        internal static Scene active;
        internal static AsyncOperation loading;

        public static Scene GetActiveScene() { return active; }

        /// <summary>One scene is loaded at a time, so index 0 is the active one.</summary>
        public static Scene GetSceneAt(int index) { return active; }

        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            EngineHost.LoadScene(sceneBuildIndex);
            return loading = new AsyncOperation();
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public event System.Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
