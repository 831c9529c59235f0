// The hall scene, as the engine would load it at start: its GameObjects and components.
using UnityEngine;

public static class HallScene
{
    public static void Build()
    {
    }
}
