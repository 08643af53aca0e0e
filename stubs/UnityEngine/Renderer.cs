// Stand-in for the Unity engine: renderers (draw nothing; keep their properties).
namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }
}
