/*
 * Shows the first entry of the shared UIInfo.ShowNewFuncList as an unlocked-function notice with
 * its name and icon, and plays a sound each time. Awake stores the component in a static instance
 * so the close button can reach it. Each close removes the head of the list and shows the next
 * entry, or closes the dialog when the list is empty.
 */
using UnityEngine;

namespace UI
{
    public class NewFuncTipDialog : MonoBehaviour
    {
        public static NewFuncTipDialog instance;
        public UILabel labName;
        public UISprite sprIcon;

        public UIEffectDialog uiEffect;

        private bool isPlayEffect;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            // isPlayEffect is still false here, since it starts false and OnDisable clears it, so
            // the first entry shows without the open animation; entries shown later by CloseButton
            // play it.
            SetData();
            isPlayEffect = true;
        }

        void OnDisable()
        {
            isPlayEffect = false;
        }

        void SetData()
        {
            if (isPlayEffect)
            {
                uiEffect.PlayUIAnimation(UIEffectDialog.UIAnimationType.OpenDialog);
            }
            AudioController.Instance.SetAudio(AudioName.Audio_Show_Func_Tip, false, AudioState.Play);
            // Reads the head of the list without a count check, so the list needs an entry
            // whenever the dialog is enabled or refreshed.
            labName.text = UIInfo.ShowNewFuncList[0].DisplayName + "已解锁！";
            sprIcon.atlas = UIData.GetUIAtlas(UIInfo.ShowNewFuncList[0].Icon.AtlasName);
            sprIcon.spriteName = UIInfo.ShowNewFuncList[0].Icon.SpriteName;
        }

        public void CloseButton()
        {
            if (UIInfo.ShowNewFuncList.Count > 0)
            {
                UIInfo.ShowNewFuncList.RemoveAt(0);
            }

            if (UIInfo.ShowNewFuncList.Count > 0)
            {
                SetData();
            }
            else
            {
                DialogRootController.instance.CloseDialog();
            }
        }
    }
}
