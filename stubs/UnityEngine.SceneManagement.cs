// Stand-in for Unity's scene manager: a load asked for during a frame happens at its end, from the
// scene list that the host registers with Engine.AddScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pending = Engine.SceneIndex(sceneName);
            if (Engine.pending < 0)
            {
                Engine.Print("scene " + sceneName + " is not in the build");
            }
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.current };
        }
    }
}
