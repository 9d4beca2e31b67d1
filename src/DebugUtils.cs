using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class DebugUtils : MonoBehaviour {
    /// <summary>
    /// A conditional version of Unity's Debug.Assert(condition) method
    /// Allows us to break when a condition is violated
    ///  [Conditional("UNITY_EDITOR")] ensures that it only compiles when using
    ///  the editor, not in a deployed application
    /// </summary>
    /// <param name="comparison"></param>
    /// <param name="message"></param>
    [Conditional("UNITY_EDITOR")]
    public static void Assert(bool comparison, string message)
    {
        if (!comparison)
        {
            Debug.LogWarning(message); // writes out a hopefully meaningful message
            Debug.Break(); // stops the game so that you can look at the debug values
        }
    }

    [Conditional("UNITY_EDITOR")]
    public static void Throw(string message) {
        Debug.LogWarning(message);
    }
}
