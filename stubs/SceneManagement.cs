// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): scenes are built by the
// builders the host registered with Engine, by build index.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.buildIndex };

        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
    }
}
