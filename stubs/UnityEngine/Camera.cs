// Stand-in for the Unity engine: Camera (a pinhole model for the point conversions; renders nothing), Screen, SystemInfo.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, Default = 7, RGB = 27 }

    public struct Ray
    {
        Vector3 m_Origin, m_Direction;

        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
        public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
    }

    public class Camera : Behaviour
    {
        float m_FieldOfView = 60f;
        float m_OrthographicSize = 5f;
        bool m_Orthographic;
        float m_Near = 0.3f, m_Far = 1000f;
        float m_Depth;
        int m_CullingMask = -1;
        Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        RenderTexture m_TargetTexture;

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float nearClipPlane { get { return m_Near; } set { m_Near = value; } }
        public float farClipPlane { get { return m_Far; } set { m_Far = value; } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
        public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

        public Rect pixelRect
        {
            get
            {
                float w = m_TargetTexture != null ? m_TargetTexture.width : Screen.width;
                float h = m_TargetTexture != null ? m_TargetTexture.height : Screen.height;
                return new Rect(m_Rect.x * w, m_Rect.y * h, m_Rect.width * w, m_Rect.height * h);
            }
            set
            {
                float w = m_TargetTexture != null ? m_TargetTexture.width : Screen.width;
                float h = m_TargetTexture != null ? m_TargetTexture.height : Screen.height;
                m_Rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in All())
                    if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        static List<Camera> All()
        {
            List<Camera> list = new List<Camera>();
            foreach (GameObject go in Engine.LiveGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is Camera cam && cam.enabled) list.Add(cam);
            }
            list.Sort((a, b) => a.m_Depth.CompareTo(b.m_Depth));
            return list;
        }

        // camera space: x right, y up, z forward, without scale
        Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
        Vector3 FromCamera(Vector3 local) { return transform.position + transform.rotation * local; }

        float HalfHeightAt(float z)
        {
            return m_Orthographic ? m_OrthographicSize : z * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = ToCamera(position);
            float hh = HalfHeightAt(v.z);
            if (Math.Abs(hh) < 1e-7f) hh = 1e-7f;
            float hw = hh * aspect;
            return new Vector3(v.x / hw * 0.5f + 0.5f, v.y / hh * 0.5f + 0.5f, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float z = position.z;
            float hh = HalfHeightAt(z);
            float hw = hh * aspect;
            return FromCamera(new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return ViewportToScreenPoint(v);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width > 0f ? (position.x - r.x) / r.width : 0f, r.height > 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (m_Orthographic)
                return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, m_Near)), transform.forward);
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, m_Near));
            return new Ray(near, near - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        /// <summary>Nothing is drawn.</summary>
        public void Render() { }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size starts at a fixed 1280 by 720 in this stub and changes only through
        /// SetResolution; Unity reports the real window or display size.
        /// </summary>
        static int s_Width = 1280, s_Height = 720;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        /// <summary>
        /// A fixed 96 in this stub; Unity reports the display's DPI, or 0 when it cannot be read.
        /// </summary>
        public static float dpi { get { return 96f; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// <summary>
        /// The fullscreen argument is ignored and the new size applies at once. Unity also switches
        /// fullscreen mode and makes the change only when the current frame is finished.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = Math.Max(1, width);
            s_Height = Math.Max(1, height);
        }

        internal static void ResetScreen()
        {
            s_Width = 1280;
            s_Height = 720;
            orientation = ScreenOrientation.LandscapeLeft;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class SystemInfo
    {
        static string s_Id;

        /// <summary>Stable per machine: kept in persistentDataPath.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id != null) return s_Id;
                string file = System.IO.Path.Combine(Application.persistentDataPath, "device.id");
                if (System.IO.File.Exists(file)) s_Id = System.IO.File.ReadAllText(file).Trim();
                if (string.IsNullOrEmpty(s_Id))
                {
                    s_Id = Guid.NewGuid().ToString("N");
                    System.IO.File.WriteAllText(file, s_Id);
                }
                return s_Id;
            }
        }

        /// <summary>
        /// A fixed string in this stub; Unity returns the model of the device it runs on.
        /// </summary>
        public static string deviceModel { get { return "Linux PC"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        /// <summary>
        /// Every format counts as supported in this stub; Unity answers for the graphics hardware
        /// in use.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }
}
