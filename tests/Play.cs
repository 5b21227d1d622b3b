using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads scenes through the example's scene code and runs frames, as the example does.
/// </summary>
static class Play
{
    // A first run of the menu, started.
    public static GetTheName Menu()
    {
        Scenes.Setup();
        GlobalValue.VideoAppear = 0;
        GlobalValue.UITpyeAppear = 0;
        Global.gameStart = false;
        Scenes.Load("GiveTheName");
        Engine.Frame();
        return Object.FindObjectOfType<GetTheName>();
    }

    // The menu with a typed name, then the scene, started; returns the player.
    public static SnakeController Enter(string scene)
    {
        Menu().GetInput("Zed");
        Scenes.Load(scene);
        Engine.Frame();
        return GameObject.FindGameObjectWithTag("Player").GetComponent<SnakeController>();
    }

    public static Global Global { get { return Camera.main.GetComponent<Global>(); } }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }
}
