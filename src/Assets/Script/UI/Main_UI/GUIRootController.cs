/*
 * Places a Unity UI InputField over an NGUI UILabel so that text typed into the field is copied
 * into the label. SetTextIniRect binds the label, positions and sizes the field, sets the limit
 * and the starting text, and shows the overlay. It must run before InputOnValueChange or
 * InputOnSubmit, because both use labTarget. Each edit strips spaces and copies the text to the
 * label. On submit, the label text is filtered by regText, cut to TextLimit and copied back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using GameClient;

namespace UI
{
    public class GUIRootController : MonoBehaviour
    {
        /// <summary>
        /// 实例
        /// </summary>
        public static GUIRootController instance;

        /// <summary>
        /// 输入框
        /// </summary>
        public InputField inputField;

        /// <summary>
        /// 显示区域
        /// </summary>
        public Text textShow;

        /// <summary>
        /// 背景Rect
        /// </summary>
        public RectTransform rectGUI;

        /// <summary>
        /// 输入框Rect
        /// </summary>
        public RectTransform rectInput;

        /// <summary>
        /// 显示区域Rect
        /// </summary>
        public RectTransform rectText;

        /// <summary>
        /// 事件响应
        /// </summary>
        public GameObject goEventSystem;

        /// <summary>
        /// 目标Lab
        /// </summary>
        public UILabel labTarget;

        /// <summary>
        /// 输入限制字符数
        /// </summary>
        private int TextLimit;

        /// <summary>
        /// 输入限制字符
        /// </summary>
        private Regex regText = new Regex(@"[^\u4e00-\u9fa5a-zA-Z_0-9~!@#\$%\^&\*\(\)\+=\|\\\}\]\{\[:;<,>\?\/""！·……（）{}【】；：‘“《》，。？、\/n\/r]");

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// The overlay starts hidden; the EventSystem object is switched on so the Unity UI input
        /// field can receive input.
        /// </summary>
        void Start()
        {
            rectGUI.gameObject.SetActive(false);
            inputField.gameObject.SetActive(false);
            goEventSystem.SetActive(true);
        }

        /// <summary>
        /// 设置输入框大小
        /// </summary>
        /// <param name="_pos"></param>
        /// <param name="_size"></param>
        public void SetTextIniRect(UILabel _label, Vector3 _pos, Vector2 _size, int _limit = 0,
            bool _isCoverText = true, string _showText = "", int _fontSize = 0,
            InputField.LineType _lineType = InputField.LineType.SingleLine)
        {
            labTarget = _label;
            rectInput.transform.position = _pos;
            rectInput.sizeDelta = _size;
            TextLimit = _limit;
            // A font size of 0 means it comes from the height: a field 50 units tall gets (int)(50
            // * 0.8) = 40.
            textShow.fontSize = _fontSize == 0 ? (int)(_size.y * 0.8f) : _fontSize;

            // With _isCoverText false the field keeps its current text, and ShowText copies it to
            // textShow again.
            ShowText = _isCoverText ? _showText : inputField.text;

            inputField.lineType = _lineType;


            // Both objects are switched on here, the same pair that EnableText switches on.
            rectGUI.gameObject.SetActive(true);
            rectInput.gameObject.SetActive(true);
        }


        /// <summary>
        /// 只设置位置大小
        /// </summary>
        /// <param name="_pos"></param>
        /// <param name="_size"></param>
        public void SetTextRect(Vector3 _pos, Vector2 _size)
        {
            rectInput.transform.position = _pos;
            rectInput.sizeDelta = _size;
        }

        /// <summary>
        /// 显示的字符
        /// </summary>
        public string ShowText
        {
            get
            {
                // A null InputField text is reported as an empty string.
                if (inputField.text == null)
                {
                    return string.Empty;
                }
                else
                {
                    return inputField.text;
                }
            }
            set
            {
                // Writes both the field and the display Text so they always match after a set.
                inputField.text = value;
                textShow.text = value;
            }
        }

        /// <summary>
        /// 启用字符输入
        /// </summary>
        public void EnableText()
        {
            if (!rectGUI.gameObject.activeSelf)
            {
                rectGUI.gameObject.SetActive(true);
            }
            if (!rectInput.gameObject.activeSelf)
            {
                rectInput.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 关闭字符输入
        /// </summary>
        public void DisableText()
        {
            if (rectGUI.gameObject.activeSelf)
            {
                rectGUI.gameObject.SetActive(false);
            }
            if (rectInput.gameObject.activeSelf)
            {
                rectInput.gameObject.SetActive(false);
            }
        }

        public void InputOnSubmit()
        {
            // regText matches any character outside its listed set, so Replace removes those. The
            // rest is then cut to TextLimit: with a limit of 8, a 10-character text keeps its
            // first 8, and 0 means no limit. The result is written back so the field and the label
            // agree.
            labTarget.text = regText.Replace(labTarget.text, string.Empty);
            if (TextLimit > 0 && labTarget.text.Length > TextLimit)
            {
                labTarget.text = labTarget.text.Substring(0, TextLimit);
            }
            inputField.text = labTarget.text;
        }

        public void InputOnValueChange()
        {
            // Only plain spaces are removed on each change, so none reach the label; other
            // whitespace is kept.
            inputField.text = inputField.text.Replace(" ", string.Empty);
            labTarget.text = inputField.text;
        }
    }
}
