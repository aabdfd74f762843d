// Stand-in for the Unity engine: SceneManager and Scene; a load runs the host's builder for that scene at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = World.sceneName, buildIndex = World.sceneIndex };
        public static void LoadScene(string sceneName) => World.RequestScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => World.RequestScene(NameOf(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName) => World.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => World.RequestScene(NameOf(sceneBuildIndex));

        static string NameOf(int index) =>
            index >= 0 && index < World.scenes.Count ? World.scenes[index].name : "#" + index;
    }
}
