// Stands in for UnityEngine.Time: the engine's clock, advanced by a fixed 0.02 s each frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble;

        public static float time
        {
            get { return (float)timeAsDouble; }
        }

        public static float deltaTime { get; internal set; } = Engine.Step;

        public static int frameCount { get; internal set; }
    }
}
