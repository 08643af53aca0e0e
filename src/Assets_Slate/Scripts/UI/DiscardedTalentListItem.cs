/*
 * Shows one talent entry (description, icon, frame and name) in either list of
 * DiscardedTalentDialog. Its toggle tells that dialog to store or clear this entry as the pick for
 * its side.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class DiscardedTalentListItem : BaseListItem
    {
        public UILabel labLevel;
        public UILabel labEffect;
        public ResetTalentNoticeItem talentItem;
        private DiscardArtifactData skillInfo;
        public UIToggle togg;
        

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            if (obj == null)
            {
                return;
            }
            // An object of another type leaves skillInfo as it was, and SetData still runs with
            // it.
            if (obj is DiscardArtifactData)
            {
                skillInfo = obj as DiscardArtifactData;
            }          

            SetData();
        }

        public void SetData()
        {
            // The level label is hidden for these entries.
            labLevel.gameObject.SetActive(false);
            labEffect.text = skillInfo.data.Skill.GetDescription();
            SetItemInfo(skillInfo.data.Skill.Data.Icon, skillInfo.data.Rating.NormalFrame, skillInfo.data.Skill.Data.Name);

            // Using the entry's group number makes toggles that share it act as one NGUI radio
            // set, so only one entry per group stays ticked.
            togg.group = skillInfo.group;
            // Cleared so a reused item does not show an earlier pick.
            togg.value = false;
        }

        void SetItemInfo(SpriteData icon, SpriteData frame, string skillname)
        {                   
            talentItem.imgIcon.atlas = UIData.GetUIAtlas(icon.AtlasName);
            talentItem.imgIcon.spriteName = icon.SpriteName;
            talentItem.imgFrame.atlas = UIData.GetUIAtlas(frame.AtlasName);
            talentItem.imgFrame.spriteName = frame.SpriteName;
            talentItem.txtName.text = skillname;
            talentItem.goSelf.SetActive(true);
        }

        //toggle控件点击时，add/remove到exchangelist
        public void ToggleOn()
        {
            // Reads the toggle's new state: ticked adds the entry as its side's pick, unticked
            // removes it.
            if (togg.value)
            {
                DiscardedTalentDialog.Ins.AddToExchangeList(skillInfo);
            }
            else
            {
                DiscardedTalentDialog.Ins.RemoveToExchange(skillInfo);
            }
        }
    }
}
