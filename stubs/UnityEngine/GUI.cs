// Stand-in for the Unity engine: immediate-mode GUI and Gizmos (OnGUI is never called; nothing is drawn).
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

    public sealed class GUILayoutOption { }

    [System.Serializable]
    public sealed class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            alignment = other.alignment;
            fontSize = other.fontSize;
        }
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    public static class GUI
    {
        static GUISkin s_Skin;

        public static GUISkin skin
        {
            get { return s_Skin ?? (s_Skin = ScriptableObject.CreateInstance<GUISkin>()); }
            set { s_Skin = value; }
        }


        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class GUILayout
    {
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }

        /// <summary>No one presses an immediate-mode button.</summary>
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
    }

    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }
}
