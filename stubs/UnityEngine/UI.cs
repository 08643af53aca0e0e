// Stand-in for the Unity engine: Unity UI (UnityEngine.UI), the few widgets the game uses; they keep their state, draw nothing.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        [SerializeField] Color m_Color = Color.black;
        [SerializeField] TextAnchor m_Alignment;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
    }

    public class InputField : MonoBehaviour
    {
        public enum LineType { SingleLine = 0, MultiLineSubmit = 1, MultiLineNewline = 2 }

        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        [SerializeField] LineType m_LineType;
        [SerializeField] Text m_TextComponent;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public LineType lineType { get { return m_LineType; } set { m_LineType = value; } }
        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>Setting a different value raises onValueChanged, as typing does.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                // Unity's InputField strips null characters, drops newlines and tabs on a
                // single-line field, and applies character validation and the character limit;
                // this stub keeps and shows the value as given.
                string v = value ?? "";
                if (v == m_Text) return;
                m_Text = v;
                if (m_TextComponent != null) m_TextComponent.text = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }
}
