// Stand-in for the Unity engine: renderers, materials, shaders, meshes, gradients (draw nothing; keep values).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        internal Shader(string name) { this.name = name; }

        /// <summary>A named shader; every name is found.</summary>
        public static Shader Find(string name) { return string.IsNullOrEmpty(name) ? null : new Shader(name); }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_Ids.TryGetValue(name, out id)) s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }

        internal static string NameOf(int id)
        {
            foreach (KeyValuePair<string, int> kv in s_Ids)
                if (kv.Value == id) return kv.Key;
            return "#" + id;
        }
    }

    /// <summary>A material keeps the values set on it, by property name.</summary>
    public class Material : Object
    {
        [NonSerialized] Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            m_Values = new Dictionary<string, object>(source.m_Values);
        }

        internal Material() : this((Shader)null) { }

        internal override Object CloneAsset() { return new Material(this); }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string key, T def)
        {
            object v;
            return m_Values.TryGetValue(key, out v) && v is T t ? t : def;
        }

        /// <summary>
        /// Any property counts as present once a shader is set, while Unity answers from the
        /// shader's own list of properties.
        /// </summary>
        public bool HasProperty(string name) { return m_Values.ContainsKey(name) || shader != null; }
        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public void SetFloat(int id, float value) { SetFloat(Shader.NameOf(id), value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int id) { return GetFloat(Shader.NameOf(id)); }
        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public void SetColor(int id, Color value) { SetColor(Shader.NameOf(id), value); }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public Color GetColor(int id) { return GetColor(Shader.NameOf(id)); }
        public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
        public void SetVector(int id, Vector4 value) { SetVector(Shader.NameOf(id), value); }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public void SetTexture(int id, Texture value) { SetTexture(Shader.NameOf(id), value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 value) { m_Values[name + "_ST_Offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_Offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { m_Values[name + "_ST_Scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST_Scale", Vector2.one); }
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_SharedMaterials = new Material[0];
        [NonSerialized] bool m_Instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingOrder { get; set; }

        /// <summary>World bounds: a unit box at the transform, scaled.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1];
                m_SharedMaterials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_SharedMaterials.Clone(); }
            set { m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = false; }
        }

        /// <summary>The renderer's own copies of its materials (made on first use, as Unity does).</summary>
        public Material material
        {
            get
            {
                Instance();
                return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null;
            }
            set { sharedMaterial = value; m_Instanced = true; }
        }

        public Material[] materials
        {
            get { Instance(); return (Material[])m_SharedMaterials.Clone(); }
            set { sharedMaterials = value; m_Instanced = true; }
        }

        void Instance()
        {
            if (m_Instanced) return;
            m_Instanced = true;
            if (m_SharedMaterials.Length == 0) m_SharedMaterials = new[] { new Material((Shader)null) { name = "Default-Material" } };
            for (int i = 0; i < m_SharedMaterials.Length; i++)
                if (m_SharedMaterials[i] != null)
                {
                    Material m = new Material(m_SharedMaterials[i]);
                    m.name = m_SharedMaterials[i].name + " (Instance)";
                    m_SharedMaterials[i] = m;
                }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        Sprite m_Sprite;
        Color m_Color = Color.white;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class TrailRenderer : Renderer
    {
        float m_Time = 5f;
        public float time { get { return m_Time; } set { m_Time = value; } }
        /// <summary>
        /// Empty body: this stub records no trail points, while Unity removes the positions the
        /// trail has recorded.
        /// </summary>
        public void Clear() { }
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        int[] m_Triangles = new int[0];
        Color[] m_Colors = new Color[0];

        public Mesh() { }

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
        /// <summary>
        /// Indices are not checked against the vertex count here, while Unity refuses triangles
        /// that point past the vertices and logs an error.
        /// </summary>
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); } }
        public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); } }
        public int vertexCount { get { return m_Vertices.Length; } }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Uv = new Vector2[0];
            m_Triangles = new int[0];
            m_Colors = new Color[0];
        }

    }

    public sealed class MeshFilter : Component
    {
        Mesh m_SharedMesh;
        [NonSerialized] bool m_Instanced;

        public Mesh sharedMesh { get { return m_SharedMesh; } set { m_SharedMesh = value; m_Instanced = false; } }

        /// <summary>The filter's own copy of its mesh (made on first use).</summary>
        public Mesh mesh
        {
            get
            {
                if (!m_Instanced)
                {
                    Mesh m = new Mesh();
                    if (m_SharedMesh != null)
                    {
                        m.vertices = m_SharedMesh.vertices;
                        m.uv = m_SharedMesh.uv;
                        m.triangles = m_SharedMesh.triangles;
                        m.colors = m_SharedMesh.colors;
                        m.name = m_SharedMesh.name + " Instance";
                    }
                    m_SharedMesh = m;
                    m_Instanced = true;
                }
                return m_SharedMesh;
            }
            set { m_SharedMesh = value; m_Instanced = true; }
        }
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        /// <summary>Linear blend between the keys around time.</summary>
        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (colorKeys != null && colorKeys.Length > 0)
            {
                GradientColorKey[] k = colorKeys;
                c = k[0].color;
                if (time >= k[k.Length - 1].time) c = k[k.Length - 1].color;
                else
                    for (int i = 0; i < k.Length - 1; i++)
                        if (time >= k[i].time && time < k[i + 1].time)
                        {
                            float span = k[i + 1].time - k[i].time;
                            c = Color.Lerp(k[i].color, k[i + 1].color, span > 0f ? (time - k[i].time) / span : 1f);
                            break;
                        }
            }
            float a = 1f;
            if (alphaKeys != null && alphaKeys.Length > 0)
            {
                GradientAlphaKey[] k = alphaKeys;
                a = k[0].alpha;
                if (time >= k[k.Length - 1].time) a = k[k.Length - 1].alpha;
                else
                    for (int i = 0; i < k.Length - 1; i++)
                        if (time >= k[i].time && time < k[i + 1].time)
                        {
                            float span = k[i + 1].time - k[i].time;
                            a = Mathf.Lerp(k[i].alpha, k[i + 1].alpha, span > 0f ? (time - k[i].time) / span : 1f);
                            break;
                        }
            }
            c.a = a;
            return c;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
