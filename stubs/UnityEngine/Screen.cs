// Stands in for UnityEngine.Screen: a fixed 854x480 screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 854; }
        }

        public static int height
        {
            get { return 480; }
        }
    }
}
