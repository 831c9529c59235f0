// The hall scene, as the engine would load it at start: its GameObjects and components, their
// serialized fields wired before they wake, and the "Game" scene registered for loading.
using UnityEngine;

public static class HallScene
{
    public static void Build()
    {
        Engine.RegisterScene("Game", GameScene.Build);

        GameObject sound = new GameObject("SoundHelper");
        sound.SetActive(false);
        Engine.Wire(sound.AddComponent<SoundHelper>());

        GameObject hall = new GameObject("UIManage");
        hall.SetActive(false);
        Engine.Wire(hall.AddComponent<UIManage>());
        hall.AddComponent<MessageLogic>();

        sound.SetActive(true);
        hall.SetActive(true);
    }
}
