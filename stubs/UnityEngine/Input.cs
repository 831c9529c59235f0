// Stands in for UnityEngine.Input and UnityEngine.KeyCode: key presses come from the host (Engine.PressKey).
namespace UnityEngine
{
    public static class Input
    {
        /// <summary>True during the frame after Engine.PressKey(key).</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    /// <summary>Unity's key codes (same numbers): the one key the code reads.</summary>
    public enum KeyCode
    {
        Escape = 27,
    }
}
