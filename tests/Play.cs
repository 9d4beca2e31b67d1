// Helpers that play the game as a person would: start a level, click, press.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// Resets the engine, seeds Unity's random generator with 1 so every run draws the same
    /// numbers, registers the levels and loads the one whose Name equals level. If no level has
    /// that name, FindIndex gives -1 and Engine.Load receives -1. The extra action runs after the
    /// load but before the first frame, so the objects it makes are in place when that frame runs.
    /// </summary>
    public static void Start(string level, System.Action extra = null)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Levels.Register();
        Engine.Load(Engine.Levels.FindIndex(l => l.Name == level));
        if (extra != null) extra();
        Engine.Frame();
    }

    /// <summary>
    /// The pointer moves one frame before the press, and button 0 is down for exactly one frame and
    /// up in the next, so the position, the press and the release each fall in their own frame.
    /// </summary>
    public static void Click(Vector3 at)
    {
        Input.mousePosition = at;
        Engine.Frame();
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Input.SetMouseButton(0, false);
        Engine.Frame();
    }

    /// <summary>
    /// The key is held for exactly one frame, so a per-frame check for a new press sees it once.
    /// </summary>
    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
        Engine.Frame();
    }

    // Sets a field that the scene file would set, private ones included.
    public static void Set(object target, string field, object value)
    {
        // If no instance field has that name, GetField returns null and the SetValue call throws.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void PressButton(string button)
    {
        Input.SetButton(button, true);
        Engine.Frame();
        Input.SetButton(button, false);
        Engine.Frame();
    }
}
