// Stand-in for the Unity engine: the UI, scene and events namespaces the game's scripts use. Not Unity's code.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame: the scene's objects go and its builder runs.
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
    }
}

namespace UnityEngine.Events
{
    // The scripts only name this namespace.
    static class Namespace { }
}
