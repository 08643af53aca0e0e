/*
 * Confirms a swap between a discarded talent and an unlocked skill. It reads the static fields set
 * by DiscardedTalentDialog.BtnExchange, shows both talents side by side with the gem cost, and on
 * confirm checks the gem balance before calling ExchangeSkill. On success it refreshes the list
 * dialog and the artifact board, then closes.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
    public class DiscardedTalentNoticeDialog : MonoBehaviour
    {
        /// <summary>
        /// Set by another dialog before this one is enabled; while it is null, SetShowInfo fills
        /// nothing and ExchageButton does nothing.
        /// </summary>
        public static ArtifactInfo  artifactInfo;
        public static int discardedIndex;
        public static  int nowIndex;
        public ResetTalentNoticeItem discardedIcon;
        public ResetTalentNoticeItem usingIcon;
        public UISprite imgCost;
        public UILabel txtCost;
        public UILabel discardedTalentName;
        public UILabel usingTalentName;

        private int cost;
        
        void OnEnable()
        {
            SetShowInfo();
        }

        void SetShowInfo()
        {
            if (artifactInfo !=null)
            {
                // The cost comes from the artifact's rating, and the same value is used for the
                // display and for the gem check.
                cost = artifactInfo.Data.Rating.ExchangeCostGem;
                // discardedIndex reaches the skill through the wrapper's data field, while
                // nowIndex indexes Skills directly.
                discardedTalentName.text = artifactInfo.DiscardedTalents[discardedIndex].data.Skill.Data.Name;
                usingTalentName.text = artifactInfo.Skills[nowIndex].Skill.Data.Name;      

                SetDiscardItemInfo(artifactInfo.DiscardedTalents[discardedIndex].data.Skill.Data.Icon, artifactInfo.DiscardedTalents[discardedIndex].data.Rating.NormalFrame, artifactInfo.DiscardedTalents[discardedIndex].data.Skill.Data.Name);
                SetUsingItemInfo(artifactInfo.Skills[nowIndex].Skill.Data.Icon, artifactInfo.Skills[nowIndex].Rating.NormalFrame, artifactInfo.Skills[nowIndex].Skill.Data.Name);

                imgCost.atlas = UIData.GetUIAtlas("UI Atlas");
                imgCost.spriteName = UIData.GetIconName(ItemType.Gem);
                // Shows the magnitude, so -50 would show as 50; cost itself keeps its sign for the
                // check in ExchageButton.
                txtCost.text = Mathf.Abs(cost).ToString();
            }
        }

        void SetDiscardItemInfo(SpriteData icon, SpriteData frame, string name)
        {
            discardedIcon.imgIcon.atlas = UIData.GetUIAtlas(icon.AtlasName);
            discardedIcon.imgIcon.spriteName = icon.SpriteName;
            discardedIcon.imgFrame.atlas = UIData.GetUIAtlas(frame.AtlasName);
            discardedIcon.imgFrame.spriteName = frame.SpriteName;
            discardedIcon.txtName.text = name;
        }

        void SetUsingItemInfo(SpriteData icon, SpriteData frame , string name)
        {
            usingIcon.imgIcon.atlas = UIData.GetUIAtlas(icon.AtlasName);
            usingIcon.imgIcon.spriteName = icon.SpriteName;
            usingIcon.imgFrame.atlas = UIData.GetUIAtlas(frame.AtlasName);
            usingIcon.imgFrame.spriteName = frame.SpriteName;
            usingIcon.txtName.text = name;
        }

        public void ExchageButton()
        {
            if (artifactInfo != null)
            {
                // Checked on the client before the request; with too few gems a tip is shown and
                // no exchange is sent.
                if (Client.Me.Gem.Amount >= cost)
                {
                    artifactInfo.ExchangeSkill(discardedIndex, nowIndex, delegate (bool s) 
                    {       
                        // A failed exchange shows nothing and leaves this dialog open.
                        if (s)
                        {
                            DialogRootController.instance.ShowTipDialog("置换成功");
                            // The list dialog and board are refreshed before closing, so the new
                            // talent layout is visible right away.
                            DiscardedTalentDialog.Ins.SetContents();
                            ArtifactBoard.instance.UpdateInfo(artifactInfo);
                            DialogRootController.instance.CloseDialog();
                        }
                    });
                }
                else
                {
                    UIInfo.ShowNoGemTip();
                }
            }            
        }

    }
}
