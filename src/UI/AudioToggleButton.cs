/*
 * Shows and toggles either the music switch or the sound-effect switch of AudioController, chosen
 * by isBKMusic. Enabling reads the current state and clicking flips it. Both paths go through
 * SetToggle, which updates the icon, label and selected marker and writes the state back.
 */
using UnityEngine;

namespace UI
{
    public class AudioToggleButton : MonoBehaviour
    {
        public UISprite sprIcon;
        public UILabel labInfo;
        public GameObject goSelected;

        /// <summary>
        /// 标记：true为背景音乐，false为音效
        /// </summary>
        [SerializeField]
        bool isBKMusic;
        /// <summary>
        /// Prefix for the label; SetToggle appends the on or off word to it.
        /// </summary>
        [SerializeField]
        string labTitle = "音效：";

        void OnEnable()
        {
            if (isBKMusic)
            {
                SetToggle(AudioController.Instance.IsMusicOn);
            }
            else
            {
                SetToggle(AudioController.Instance.IsAudioOn);
            }            
        }

        void OnClick()
        {
            if (isBKMusic)
            {
                AudioController.Instance.IsMusicOn = !AudioController.Instance.IsMusicOn;
                SetToggle(AudioController.Instance.IsMusicOn);
            }
            else
            {
                AudioController.Instance.IsAudioOn = !AudioController.Instance.IsAudioOn;
                SetToggle(AudioController.Instance.IsAudioOn);
            }            
        }

        void SetToggle(bool isOpened)
        {
            // Icon and label are optional and are updated only when both are assigned; goSelected
            // is checked on its own.
            if(sprIcon != null && labInfo != null)
            {
                if (isOpened == true)
                {
                    sprIcon.spriteName = "Button_Sound_On";
                    labInfo.text = labTitle + "开";
                }
                else
                {
                    sprIcon.spriteName = "Button_Sound_Off";
                    labInfo.text = labTitle + "关";
                }
            }           

            if(goSelected != null)
            {
                goSelected.SetActive(isOpened);
            }            

            // Writes the shown state back to the controller. After OnEnable this repeats the value
            // just read, and after OnClick it repeats the flipped value.
            if (isBKMusic)
            {
                AudioController.Instance.IsMusicOn = isOpened;
            }
            else
            {
                AudioController.Instance.IsAudioOn = isOpened;
            }            
        }
    }
}
