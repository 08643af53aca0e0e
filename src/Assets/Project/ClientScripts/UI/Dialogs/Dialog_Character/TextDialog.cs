/*
 * Show stores the text in a static field before opening the dialog, and OnEnable copies it into
 * the label; a null text shows as empty.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 文本对话框（如英雄故事）
    /// </summary>
    public class TextDialog : MonoBehaviour
    {
        public UILabel labText;

        public static string ShowText = string.Empty;

        public static void Show(string text)
        {
            ShowText = text ?? string.Empty;
            DialogRootController.instance.ShowDialog(DialogType.Text);
        }

        void OnEnable()
        {
            labText.text = ShowText;
        }
    }
}
