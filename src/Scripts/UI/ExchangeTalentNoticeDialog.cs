/*
 * Declares ResetTalentNoticeItem, the set of widgets for one talent slot (root, icon, frame and
 * name) that the talent dialogs reuse. ResetTalentNoticeDialog is a confirmation that shows a list
 * of talents in these slots along with a gem cost. Callers fill the static Talents, Cost and
 * OKAction before the dialog is enabled. OnEnable copies them into instance fields, and OkButton
 * runs the stored action.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [Serializable]
    public class ResetTalentNoticeItem
    {
        public GameObject goSelf;
        public UISprite imgIcon;
        public UISprite imgFrame;
        public UILabel txtName;
    }

    public class ResetTalentNoticeDialog : MonoBehaviour
    {
        /// <summary>
        /// Static so the caller can set the values before the dialog object is enabled.
        /// </summary>
        public static List<ArtifactSkillData> Talents;
        public static int Cost;
        public static Action OKAction;
        public List<ResetTalentNoticeItem> talentItems;
        public UISprite imgCost;
        public UILabel txtCost;

        private int cost;
        private Action okButton;

        void OnEnable()
        {
            SetData(Talents, Cost, OKAction);
        }

        void SetData(List<ArtifactSkillData> _talents, int _cost, Action _okAction)
        {
            cost = _cost;
            okButton = _okAction;
            SetShowInfo(_talents);
        }
              
        void SetShowInfo(List<ArtifactSkillData> talents)
        {
            // With no talents, the slots and the cost text keep their earlier contents.
            if (talents == null)
            {
                return;
            }

            // Needs talents.Count to be no more than talentItems.Count, since each talent takes
            // the slot with the same index.
            for (int i = 0; i < talents.Count; i++)
            {
                talentItems[i].imgIcon.atlas = UIData.GetUIAtlas(talents[i].Skill.Data.Icon.AtlasName);
                talentItems[i].imgIcon.spriteName = talents[i].Skill.Data.Icon.SpriteName;
                talentItems[i].imgFrame.atlas = UIData.GetUIAtlas(talents[i].Rating.NormalFrame.AtlasName);
                talentItems[i].imgFrame.spriteName = talents[i].Rating.NormalFrame.SpriteName;
                talentItems[i].txtName.text = talents[i].Skill.Data.Name;
                talentItems[i].goSelf.SetActive(true);
            }
            // Hides the slots left over, so 2 talents in 4 slots hide slots 2 and 3.
            for (int i = talents.Count; i < talentItems.Count; i++)
            {
                talentItems[i].goSelf.SetActive(false);
            }
            imgCost.atlas = UIData.GetUIAtlas("UI Atlas");
            imgCost.spriteName = UIData.GetIconName(ItemType.Gem);
            // The cost is shown with its sign, unlike DiscardedTalentNoticeDialog.
            txtCost.text = cost.ToString();
        }

        public void OkButton()
        {
            // With no action nothing happens; the dialog does not close itself here.
            if (okButton != null)
            {
                okButton();
            }
        }
    }
}
