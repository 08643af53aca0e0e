/*
 * Reading text returns the first label's text, or empty when there are no labels. Writing sets the
 * same string on every label.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 多个标签显示同一文字(如文字和其描边、阴影层)
    /// </summary>
    public class Text_Multiple : MonoBehaviour
    {
        public UILabel[] labels;

        public string text
        {
            get { return labels.Length > 0 ? labels[0].text : string.Empty; }
            set
            {
                for (int i = 0; i < labels.Length; i++)
                {
                    labels[i].text = value;
                }
            }
        }
    }
}
