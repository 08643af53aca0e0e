// Stand-in for the Unity engine: colliders (sizes and positions used by the physics queries).
namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }
}
