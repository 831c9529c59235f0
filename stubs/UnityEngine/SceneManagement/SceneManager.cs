// Stands in for UnityEngine.SceneManagement: the namespace that message bodies of the first commit import
// (nothing of it is called; the code loads scenes through Application).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
