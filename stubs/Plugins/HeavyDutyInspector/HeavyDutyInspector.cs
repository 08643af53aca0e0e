// Stand-in for the HeavyDutyInspector editor plug-in: the inspector attributes the game's fields carry.
using UnityEngine;

namespace HeavyDutyInspector
{
    public enum Style { Box, Line }

    public enum Alignment { Center }

    public enum ColorEnum { White, Black, Red, Yellow, Blue, Gray }

    public enum CommentType { None, Info }

    // A header drawn above a field.
    public class ComplexHeaderAttribute : PropertyAttribute
    {
        public string text;
        public Style style;
        public Alignment textAlignment;
        public ColorEnum textColor;
        public ColorEnum backgroundColor;

        public ComplexHeaderAttribute(string text, Style style, Alignment textAlignment, ColorEnum textColor, ColorEnum backgroundColor)
        {
            this.text = text;
            this.style = style;
            this.textAlignment = textAlignment;
            this.textColor = textColor;
            this.backgroundColor = backgroundColor;
        }

        public ComplexHeaderAttribute(string text, Style style)
            : this(text, style, Alignment.Center, ColorEnum.Black, ColorEnum.White)
        {
        }
    }

    // Shows a field only while another field has the given value(s).
    public class HideConditionalAttribute : PropertyAttribute
    {
        public string conditionalName;
        public bool visibleState;
        public int[] enumValues;

        public HideConditionalAttribute(string conditionalName, bool visibleState)
        {
            this.conditionalName = conditionalName;
            this.visibleState = visibleState;
        }

        public HideConditionalAttribute(string conditionalName, int[] enumValues)
        {
            this.conditionalName = conditionalName;
            this.enumValues = enumValues;
        }
    }

    // A note shown above a field.
    public class CommentAttribute : PropertyAttribute
    {
        public string comment;
        public CommentType type;

        public CommentAttribute(string comment, CommentType type = CommentType.None)
        {
            this.comment = comment;
            this.type = type;
        }
    }
}
