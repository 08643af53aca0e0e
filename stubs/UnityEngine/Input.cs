// Stand-in for the Unity engine: Input, with no device; tests set the state through Engine.SetKey etc.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
        JoystickButton0 = 330, JoystickButton1 = 331
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> s_DownFrame = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> s_UpFrame = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Touch[] s_Touches = new Touch[0];
        static Vector3 s_MousePosition;

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down == s_Held.Contains(key)) return;
            if (down)
            {
                s_Held.Add(key);
                s_DownFrame[key] = Time.frameCount + 1;
            }
            else
            {
                s_Held.Remove(key);
                s_UpFrame[key] = Time.frameCount + 1;
            }
        }

        internal static void SetAxis(string axis, float value) { s_Axes[axis] = value; }
        internal static void SetTouches(Touch[] touches) { s_Touches = touches ?? new Touch[0]; }
        internal static void SetMousePosition(Vector3 p) { s_MousePosition = p; }

        internal static void ResetInput()
        {
            s_Held.Clear();
            s_DownFrame.Clear();
            s_UpFrame.Clear();
            s_Axes.Clear();
            s_Touches = new Touch[0];
            s_MousePosition = Vector3.zero;
        }

        static bool At(Dictionary<KeyCode, int> d, KeyCode k)
        {
            int f;
            return d.TryGetValue(k, out f) && f == Time.frameCount;
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return At(s_DownFrame, key); }
        public static bool GetKeyUp(KeyCode key) { return At(s_UpFrame, key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws an ArgumentException
        /// for an axis not set up in the input settings. GetAxisRaw returns this same stored value,
        /// with no difference between smoothed and raw input.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float v;
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
    }
}
