/*
 * Displays an artifact's main skill: icon, name, and the skill-info button, plus description,
 * frame and cooldown when those widgets are assigned. Subclasses can set skillInfo and call
 * UpdateSkillInfo themselves.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class ArtifactSkillItem : MonoBehaviour
    {
        public CharacterSkillInfoButton btnSkillInfo;
        public UISprite iconSprite;
        public UISprite frameSprite;
        public UILabel txtName;
        public UILabel txtDesc;
        public UILabel txtCDTime;
        protected ArtifactSkillInfo skillInfo;

        public virtual void SetInfo(ArtifactInfo info)
        {
            // A null info changes nothing and leaves the previous skill displayed.
            if (info != null)
            {
                this.skillInfo = info.MainSkill;
                this.UpdateSkillInfo();
            }
        }

        /// <summary>
        /// Needs skillInfo set first. txtDesc, frameSprite and txtCDTime may be left unassigned and
        /// are skipped, but the icon, name and button are required.
        /// </summary>
        protected void UpdateSkillInfo()
        {
            this.iconSprite.atlas = UIData.GetUIAtlas(this.skillInfo.Data.Icon.AtlasName);
            this.iconSprite.spriteName = this.skillInfo.Data.Icon.SpriteName;
            this.txtName.text = this.skillInfo.Data.Name;
            if (this.txtDesc != null)
            {
                this.txtDesc.text = this.skillInfo.GetDescription();
            }
            if (this.frameSprite != null)
            {
                this.frameSprite.atlas = UIData.GetUIAtlas(this.skillInfo.Rating.SkillFrame.AtlasName);
                this.frameSprite.spriteName = this.skillInfo.Rating.SkillFrame.SpriteName;
            }
            if (this.txtCDTime != null)
            {
                // The format "0.##" drops trailing zeros: 2.5 shows "2.5", 3 shows "3", 1.234
                // shows "1.23".
                this.txtCDTime.text = "冷却时间：" + this.skillInfo.CDTime.ToString("0.##") + "秒";
            }
            this.btnSkillInfo.SetData(this.skillInfo);
        }
    }
}
