// The start: does the engine's part, loads the first level and plays a short scripted session.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.Reset();
        Levels.Register();
        // Register adds Intro first, so index 0 starts the intro.
        Engine.Load(0);
        Console.WriteLine("== " + Application.loadedLevelName + ": the logos fade in");
        Engine.Run(1f);
        Input.SetKey(KeyCode.Space, true);
        Engine.Frame();
        Input.SetKey(KeyCode.Space, false);
        Engine.Run(0.5f);
        Input.SetKey(KeyCode.Space, true);
        Engine.Run(0.2f);
        Input.SetKey(KeyCode.Space, false);
        Console.WriteLine("== a key skipped the intro: now in " + Application.loadedLevelName);

        // (0, 2, 0) is where BuildMainMenu put the Start button, and the three frames that follow
        // give a hover, a press and a release.
        Input.mousePosition = new Vector3(0, 2, 0);
        Engine.Frame();
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Input.SetMouseButton(0, false);
        Engine.Frame();
        Console.WriteLine("== Start clicked (sounds: " + string.Join(", ", AudioSource.Played) + "): now in " + Application.loadedLevelName);

        GameObject player = GameObject.Find("Player");
        Vector3 from = player.transform.position;
        // Full forward input for 1.5 s at WalkSpeed 4 covers about 6 units, from z = -4 past the
        // coin at z = -1.
        Input.SetAxis("Vertical", 1f);
        Engine.Run(1.5f);
        Input.SetAxis("Vertical", 0f);
        // Mouse X times MouseSensitivity 2 gives 20 degrees of turn each frame for half a second.
        Input.SetAxis("Mouse X", 10f);
        Engine.Run(0.5f);
        Input.SetAxis("Mouse X", 0f);
        Engine.Run(2f);
        // "Enemy" is the patroller's name from BuildPatroller.
        Patrol enemy = GameObject.Find("Enemy").GetComponent<Patrol>();
        Console.WriteLine("== the player walked from " + from + " to " + player.transform.position
            + ", gold " + GameObject.Find("GameMode").GetComponent<LevelLogic>().Gold
            + "; the enemy is in state " + enemy.state + " at " + enemy.transform.position);
    }
}
