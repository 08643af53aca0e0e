/*
 * Shows the details of one artifact: its icon, battle point, skill, five base stats and talents.
 * On enable it takes UIInfo.ShowTipArtifactInfo, so that static must be set before the panel is
 * shown. SetData stores the artifact and then fills the base info and the talents in that order,
 * both reading the stored field. A null artifact is ignored and leaves the previous display.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 符文详情界面
    /// </summary>
    public class ArtifactDetailsDialog : MonoBehaviour
    {
        /// <summary>
        /// 符文图标
        /// </summary>
        public CommonArtifactIcon ArtifactIcon;

        /// <summary>
        /// 技能图标
        /// </summary>
        public ArtifactSkillItem skillItem;

        /// <summary>
        /// 生命
        /// </summary>
        public UILabel txtLife;

        /// <summary>
        /// 物攻
        /// </summary>
        public UILabel txtPAttack;

        /// <summary>
        /// 魔攻
        /// </summary>
        public UILabel txtMAttack;

        /// <summary>
        /// 物防
        /// </summary>
        public UILabel txtPArmor;

        /// <summary>
        /// 魔防
        /// </summary>
        public UILabel txtMArmor;

        /// <summary>
        /// 符文天赋
        /// </summary>
        public List<ArtifactTalentItem> Talent;

        /// <summary>
        /// 符文信息
        /// </summary>
        private GameClient.ArtifactInfo info;

        public ArtifactDetailsDialog()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        private void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable(this);
                return;
            }
            
            SetData(UIInfo.ShowTipArtifactInfo);
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="info"></param>
        public void SetData(GameClient.ArtifactInfo info)
        {
            if (__Hotfix0_SetData != null)
            {
                __Hotfix0_SetData(this, info);
                return;
            }
            
            // Null returns before anything is stored, so the panel keeps whatever artifact it
            // showed last.
            if (info == null)
            {
                return;
            }
            
            this.info = info;
            SetBaseInfo();
            SetTalent();
        }

        /// <summary>
        /// 设置基础数据
        /// </summary>
        private void SetBaseInfo()
        {
            if (__Hotfix0_SetBaseInfo != null)
            {
                __Hotfix0_SetBaseInfo(this);
                return;
            }
            
            ArtifactIcon.SetData(info);
            // This is set after ArtifactIcon.SetData, so the battle point is the last value
            // written to that label here.
            ArtifactIcon.labPower.text = info.GetBattlePoint().ToString();
            skillItem.SetInfo(info);
            // The stats are shown through their own ToString, unlike ArtifactBreachDialog, which
            // floors them to ints.
            txtLife.text = info.Attr.Life.ToString();
            txtPAttack.text = info.Attr.PAttack.ToString();
            txtMAttack.text = info.Attr.MAttack.ToString();
            txtPArmor.text = info.Attr.PArmor.ToString();
            txtMArmor.text = info.Attr.MArmor.ToString();
        }

        /// <summary>
        /// 设置天赋数据
        /// </summary>
        private void SetTalent()
        {
            if (__Hotfix0_SetTalent != null)
            {
                __Hotfix0_SetTalent(this);
                return;
            }
            
            // Every talent item receives the same whole artifact.
            foreach (var item in Talent)
            {
                item.SetInfo(info);
            }
        }
        
        #region Hotfix
#pragma warning disable 1591
		/// <summary>
		/// Static hooks; while one is null, the matching method runs its own body.
		/// </summary>
		private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor = null;
		
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable = null;
		private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetData = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SetBaseInfo = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SetTalent = null;
#pragma warning restore 1591
		#endregion
    }
}
