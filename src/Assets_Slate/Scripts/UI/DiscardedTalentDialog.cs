/*
 * Lists an artifact's unlocked skills and its discarded talents in two lists and lets the player
 * pick one from each to swap. OnEnable takes ArtifactBoard.NowArtifact and SetContents fills both
 * lists. List items report toggle changes through the static Ins to AddToExchangeList and
 * RemoveToExchange, which keep one pick per side. BtnExchange writes the artifact and both indexes
 * into DiscardedTalentNoticeDialog's static fields before showing that dialog, so they are set
 * before its OnEnable reads them.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace UI
{
    public class DiscardedTalentDialog : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; list items reach the open dialog through it.
        /// </summary>
        public static DiscardedTalentDialog Ins;
        public AdvenceListContent contentDiscarded;
        public AdvenceListContent contentUsing;
        private ArtifactInfo artifactInfo;

        //被选的置换技能
        private DiscardArtifactData selectedUsingArtifactSkill;
        private DiscardArtifactData selectedDiscardedArtifactSkill;

               
        void Awake()
        {
            Ins = this;
        }

        void OnEnable()
        {
            SetData(ArtifactBoard.NowArtifact);
        }

        public void AddToExchangeList(DiscardArtifactData info)
        {
            // Discarded entries are the same objects stored in DiscardedTalents, so they are found
            // here; anything not found, such as the wrappers built for unlocked skills, counts as
            // the using side.
            if (artifactInfo.DiscardedTalents.Contains(info))
            {
                selectedDiscardedArtifactSkill = info;
            }
            else
            {
                selectedUsingArtifactSkill = info;
            }
        }

        /// <summary>
        /// Clears a side only when its current pick is this item, so unticking an item that was
        /// already replaced does nothing.
        /// </summary>
        public void RemoveToExchange(DiscardArtifactData info)
        {
            if (selectedDiscardedArtifactSkill == info)
            {
                selectedDiscardedArtifactSkill = null;
            }
            else if (selectedUsingArtifactSkill == info)
            {
                selectedUsingArtifactSkill = null;
            }
        }

        void SetData(ArtifactInfo info)
        {
            artifactInfo = info;
            SetContents();
        }

        public void SetContents()
        {
            var datas = new List<System.Object>();
            // Locked skills are skipped but the index i is kept, so if skill 1 is locked the list
            // holds entries for indexes 0 and 2.
            for (int i = 0; i < artifactInfo.Skills.Count; ++i)
            {
                if (artifactInfo.IsSkillUnlock(i))
                {
                    datas.Add(new DiscardArtifactData(i ,artifactInfo.Skills[i], 2));
                }
            }
            contentUsing.setData(datas);
            datas = new List<object>();
            foreach (var item in artifactInfo.DiscardedTalents)
            {
                datas.Add(item);
            }
            contentDiscarded.setData(datas);
        }

        public void BtnExchange()
        {
            if (selectedDiscardedArtifactSkill != null && selectedUsingArtifactSkill != null)
            {
                DiscardedTalentNoticeDialog.artifactInfo = artifactInfo;
                // This index addresses DiscardedTalents, while nowIndex addresses Skills.
                DiscardedTalentNoticeDialog.discardedIndex = selectedDiscardedArtifactSkill.index;
                DiscardedTalentNoticeDialog.nowIndex = selectedUsingArtifactSkill.index;
                DialogRootController.instance.ShowDialog(DialogType.DiscardedTalentNotice, false);
            }
            else
            {
                // Shown when either side has no pick.
                DialogRootController.instance.ShowTipDialog("请选择正确的组合置换");
            }

        }

    }
}
