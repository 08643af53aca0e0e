/*
 * Displays one talent slot, chosen by slotIndex, of an artifact. An unlocked slot shows its skill,
 * and a slot still locked shows a level requirement. The player can also toggle a talent lock on
 * the slot. The number of locks in use is checked against the owned count through ArtifactBoard.
 * Each toggle is reported back to ArtifactBoard so it can update its lock information.
 */
namespace UI
{
    using GameClient;
    using System;
    using UnityEngine;

    public class ArtifactTalentItem : MonoBehaviour
    {
        public UISprite imgTalentLock;
        public UISprite imgFrame;
        public UISprite imgIcon;
        public UILabel txtName;
        public UILabel txtDesc;
        public UILabel txtUnLockTip;
        public GameObject goLock;
        /// <summary>
        /// Index into ArtifactInfo.Skills and the slot passed to IsSkillUnlock and GetUnLockLevel.
        /// </summary>
        public int slotIndex;
        private ArtifactInfo artifactInfo;
        private ArtifactSkillData skillData;
        /// <summary>
        /// Talent-lock toggle state; it differs from IsUnlock, which says whether the slot itself
        /// is available.
        /// </summary>
        private bool isLock;

        public void SetInfo(ArtifactInfo info)
        {
            // Switching to a different artifact, by reference, clears the lock flag directly
            // instead of through IsLock, before artifactInfo changes. A lock therefore never
            // carries over to another artifact.
            if (info != this.artifactInfo)
            {
                this.isLock = false;
                this.UpdateLockButtonState();
            }
            this.artifactInfo = info;
            // skillData is read even for a locked slot, so Skills needs an entry at slotIndex
            // either way.
            this.skillData = this.artifactInfo.Skills[this.slotIndex];
            this.goLock.SetActive(!this.IsUnlock);
            this.txtUnLockTip.gameObject.SetActive(!this.IsUnlock);
            this.txtName.gameObject.SetActive(this.IsUnlock);
            this.txtDesc.gameObject.SetActive(this.IsUnlock);
            if (this.IsUnlock)
            {
                this.imgIcon.atlas = UIData.GetUIAtlas(this.skillData.Skill.Data.Icon.AtlasName);
                this.imgIcon.spriteName = this.skillData.Skill.Data.Icon.SpriteName;
                this.imgFrame.atlas = UIData.GetUIAtlas(this.skillData.Rating.NormalFrame.AtlasName);
                this.imgFrame.spriteName = this.skillData.Rating.NormalFrame.SpriteName;
                this.txtName.text = this.skillData.Skill.Data.Name;
                this.txtDesc.text = this.skillData.Skill.GetDescription();
            }
            else
            {
                // A locked slot gets fixed placeholder sprites and a tip naming the level that
                // unlocks it.
                this.imgIcon.atlas = UIData.GetUIAtlas("UI Atlas");
                this.imgIcon.spriteName = "Frame_BG_Blue_InLine";
                this.imgFrame.atlas = UIData.GetUIAtlas("UI Atlas");
                this.imgFrame.spriteName = "Frame_FG_RuneStone_0";
                this.txtUnLockTip.text = "升级至" + this.artifactInfo.GetUnLockLevel(this.slotIndex) + "级后解锁该天赋槽";
            }
        }

        private void UpdateLockButtonState()
        {
            // imgTalentLock is optional; without it only the flag changes.
            if (this.imgTalentLock != null)
            {
                this.imgTalentLock.atlas = UIData.GetUIAtlas("UI Atlas");
                this.imgTalentLock.spriteName = !this.IsLock ? "Icon_UI_Talent_UnLock" : "Icon_UI_Talent_Lock";
            }
        }

        public void TalentLockButton()
        {
            if (this.IsUnlock)
            {
                // Removing a lock is always allowed, but a new lock needs a free one. Example:
                // owning 2 locks with 2 in use, an unlocked-but-unlocked-talent slot opens the
                // purchase prompt instead, while an already locked slot can still be unlocked.
                if (this.IsLock || (ArtifactBoard.instance.UseLockNum() < (int) Client.Me.TalentLock.Amount))
                {
                    this.IsLock = !this.IsLock;
                    this.UpdateLockButtonState();
                    ArtifactBoard.instance.UpdateLockInfo();
                }
                else
                {
                    // OK closes the prompt before opening the talent-lock purchase dialog.
                    Action okAction = delegate {
                        DialogRootController.instance.CloseDialog();
                        DialogRootController.instance.ShowDialog(DialogType.BuyTalentLock, false);
                    };
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "当前天赋锁不足，是否购买天赋锁？", okAction, null, 2, "确 定", "取 消");
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("未解锁该天赋，不可使用天赋锁");
            }
        }

        public GameClient.ArtifactSkillData SkillData =>
            this.skillData;

        public bool IsUnlock
        {
            get
            {
                return (this.artifactInfo != null) && this.artifactInfo.IsSkillUnlock(this.slotIndex);
            }
        }

        public bool IsLock
        {
            get
            {
                return this.isLock;
            }
            set
            {
                // Writes are ignored while the slot is not unlocked, so a locked slot can never
                // hold a talent lock through this setter.
                if (this.IsUnlock)
                {
                    this.isLock = value;
                    this.UpdateLockButtonState();
                }
            }
        }
    }
}
