using UnityEngine;

/// <summary>
/// Builds the "Game" scene as the engine's scene loading would: GameRun with its camera, and the
/// table's screens (the GameUI view) as its gameUI.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        GameObject run = new GameObject("GameRun");
        GameObject ui = (GameObject)Object.Instantiate(Resources.Load("UIPrefabs/GameUI"));
        ui.name = "gameUI";
        ui.transform.parent = run.transform;
        GameRun gameRun = run.AddComponent<GameRun>();
        Engine.Wire(gameRun);
    }
}
