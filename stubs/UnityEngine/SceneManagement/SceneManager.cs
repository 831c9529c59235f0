// Stands in for UnityEngine.SceneManagement.SceneManager: loading a scene calls the builder the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.BuildScene(sceneName);
        }
    }
}
