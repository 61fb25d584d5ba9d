using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene as a player would: keys pressed, frames run.
/// </summary>
static class Play
{
    /// <summary>
    /// Loads the scene with a seeded Random and runs its first frame.
    /// </summary>
    public static Scene Load(bool cheat = false)
    {
        Scene scene = Scene.Load(cheat);
        UnityEngine.Random.InitState(7);
        Engine.RunFrame();
        return scene;
    }

    public static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Engine.RunFrame();
    }

    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < seconds * 50f; frame++)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// Presses space every 2 seconds until the level goes up; returns the round's hits, as You:
    /// read in the frame before.
    /// </summary>
    public static int WinRound(Scene scene)
    {
        int level = scene.gm.currentLevel;
        string hits = null;
        for (int frame = 0; frame < 3000 && scene.gm.currentLevel == level; frame++)
        {
            hits = scene.gm.um.currentPlayerHitText.text;
            if (frame % 100 == 0)
            {
                Input.PressKey(KeyCode.Space);
            }
            Engine.RunFrame();
        }
        Xunit.Assert.Equal(level + 1, scene.gm.currentLevel);
        return int.Parse(hits.Substring("You: ".Length));
    }

    /// <summary>
    /// Starts play, adds 50 hits for each press of cheat M, wins the round and waits out the wave.
    /// </summary>
    public static void WinWithCheatHits(Scene scene, int presses)
    {
        Press(KeyCode.Space);
        for (int press = 0; press < presses; press++)
        {
            Press(KeyCode.M);
        }
        WinRound(scene);
        Wait(2.1f);
    }

    /// <summary>
    /// What the action writes on standard output.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
