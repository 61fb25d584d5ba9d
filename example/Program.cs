/*
 * Reads one command per line from standard input until input ends, and runs it against the scene
 * that Scene.Load builds. A command becomes a key or mouse press followed by one engine frame, a
 * run of frames, a store-button click or a gizmo draw. After each command the loop prints one
 * summary line of what the screen shows. If a command makes the game call Application.Quit, the
 * loop prints "quit" instead and returns. Only the scene and the engine's static state carry over
 * from one line to the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The example host: one command a line on standard input, frames run on the stand-in engine, and
/// after each command one line of what the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed after any line that matches no branch below, including an empty line and a wait or
    /// button command whose argument is missing or does not parse.
    /// </summary>
    const string Commands = "space, click, esc, q, w, e, r, m, wait S, button N, gizmos";

    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        { "space", KeyCode.Space },
        { "esc", KeyCode.Escape },
        { "q", KeyCode.Q },
        { "w", KeyCode.W },
        { "e", KeyCode.E },
        { "r", KeyCode.R },
        { "m", KeyCode.M }
    };

    public static void Main(string[] args)
    {
        // --cheat ticks PlayerControls.Cheat, as the scene's inspector would.
        Scene scene = Scene.Load(Array.IndexOf(args, "--cheat") >= 0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            if (keys.TryGetValue(command, out KeyCode key))
            {
                // A press reads as down only in the frame that follows it, so exactly one frame
                // runs here and the key acts once per command.
                Input.PressKey(key);
                Engine.RunFrame();
            }
            else if (command == "click")
            {
                Input.PressMouseButton(0);
                Engine.RunFrame();
            }
            else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                // Time.deltaTime is 0.02 s, so there are 50 frames a second: "wait 1.5" runs 75
                // frames. The loop stops early if a frame quits the game.
                for (int frame = 0; frame < Math.Round(seconds * 50f) && !Application.hasQuit; frame++)
                {
                    Engine.RunFrame();
                }
            }
            else if (command == "button" && words.Length == 2 && int.TryParse(words[1], out int button))
            {
                // No frame runs here: the store action takes effect at once, and the summary line
                // below already shows it.
                if (!scene.Click(button))
                {
                    Console.WriteLine("button " + button + " can't be clicked");
                }
            }
            else if (command == "gizmos")
            {
                Engine.DrawGizmos();
            }
            else
            {
                Console.WriteLine("unknown command '" + line + "'; the commands: " + Commands);
            }

            // Checked after every command, so no summary line follows once the game has quit.
            if (Application.hasQuit)
            {
                Console.WriteLine("quit");
                return;
            }
            Console.WriteLine(Screen(scene));
        }
    }

    static string Screen(Scene scene)
    {
        UIManager um = scene.gm.um;
        Vector3 jar = scene.gm.hj.transform.position;
        string buttons = "";
        for (int i = 0; i < um.buttons.Count; i++)
        {
            // One entry per store button: its index, then + if it is interactable or - if not, as
            // in " 0+ 1+ 2-".
            buttons += " " + i + (um.buttons[i].interactable ? "+" : "-");
        }
        return string.Format(CultureInfo.InvariantCulture, "{0} | {1} | {2} | {3} | jar ({4:F2}, {5:F2}) | bees {6} | flies {7} | clickers {8} | begin {9} | store {10} | credits {11} | buttons{12}",
            um.currentLevelText.text, um.currentPlayerHitText.text, um.currentEnemyHitText.text, um.currentMoneyText.text, jar.x, jar.y,
            scene.gm.Bees.Count, scene.gm.Flies.Count, scene.gm.BeeClickers.Count,
            Shown(scene.controls.ss.SpaceToBegin), Shown(um.panel), Shown(um.credits), buttons);
    }

    static string Shown(GameObject shown)
    {
        return shown.activeSelf ? "shown" : "hidden";
    }
}
