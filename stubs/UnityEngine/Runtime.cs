// Stand-in for the engine's services (not the engine): time, input, cursor, application, log,
// attributes and coroutine waits.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Static state that the host sets between frames: game time, input values and the buttons
    /// pressed down, the cursor and a quit flag. Debug.Log writes to standard error.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        internal static readonly HashSet<string> down = new HashSet<string>();

        // Host-facing: an axis at value, or a button held while the value is not 0.
        public static void Set(string name, float value)
        {
            if (value != 0f && GetAxis(name) == 0f)
                down.Add(name);
            values[name] = value;
        }

        public static float GetAxis(string axisName) => values.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0f;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool anyKeyDown => down.Any(n => !n.StartsWith("Mouse"));
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}
