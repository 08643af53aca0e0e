// Stand-in for the Unity engine: RectTransform (a Transform with a rectangle size).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 m_SizeDelta = new Vector2(100f, 100f);

        internal RectTransform() { }

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
    }
}
