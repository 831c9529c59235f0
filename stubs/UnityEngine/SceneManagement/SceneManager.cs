// Stands in for UnityEngine.SceneManagement: the namespace that some message bodies import
// (nothing of it is called; the code loads scenes through Application).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
