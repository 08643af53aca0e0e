/*
 * Shows one trial chapter on the map: its name, an icon grayed out when the chapter cannot be
 * entered today, and an optional effect object shown only when it can. A click stores the chapter
 * in UIInfo.ShowTrialChapter and opens the chapter info dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class TrialsMapItem : MonoBehaviour
    {
        public UILabel labName;
        public UISprite sprIcon;
        public GameObject goEffect;

        private TrialChapter info;

        public void SetItemData(TrialChapter _info)
        {
            info = _info;
            labName.text = _info.Name;
            sprIcon.atlas = UIData.GetUIAtlas(_info.Icon.AtlasName);
            sprIcon.spriteName = _info.Icon.SpriteName;
            if (info.TodayCanEnter)
            {
                sprIcon.color = Color.white;
            }
            else
            {
                sprIcon.color = UIData.Gray;
            }
            if (goEffect != null)
            {
                goEffect.SetActive(info.TodayCanEnter);
            }
        }

        private void OnClick()
        {
            // An entry that was never given a chapter through SetItemData shows a coming-soon tip
            // instead.
            if (info == null)
            {
                DialogRootController.instance.ShowTipDialog("敬请期待");
                return;
            }
            UIInfo.ShowTrialChapter = info;
            DialogRootController.instance.ShowDialog(DialogType.TriaMapIcon, false);
        }
    }
}
