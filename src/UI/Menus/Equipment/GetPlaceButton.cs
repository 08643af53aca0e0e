/*
 * Links a drop-source slot to one campaign stage: setting Data shows the slot for a stage and
 * hides it for null. Clicking a locked stage shows a tip; clicking an unlocked one stores its
 * chapter type and info in UIInfo and opens the level dialog.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class GetPlaceButton : MonoBehaviour
    {
        public int index;

        private CampaignData data;
        public CampaignData Data
        {
            get { return data; }
            set
            {
                data = value;

                if (data == null)
                {
                    if (gameObject.activeSelf)
                        gameObject.SetActive(false);
                }
                else
                {
                    if (!gameObject.activeSelf)
                        gameObject.SetActive(true);
                }
            }
        }
        void OnClick()
        {
            if (!data.MyInfo.Unlocked)
            {
                DialogRootController.instance.ShowTipDialog("关卡尚未开启");
                return;
            }

            UIInfo.ShowChapterType = data.Chapter.CampaignType;
            UIInfo.BattleLevel = data.MyInfo;
            DialogRootController.instance.ShowDialog(DialogType.GameLevelInfo, false);
        }
    }
}
