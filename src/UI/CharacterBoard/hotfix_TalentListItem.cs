/*
 * Renders one talent row from a TalentInfo: its name, its level or locked text, its icon, its soul
 * stone cost and the state of its add button. It also performs upgrades when the add button is
 * pressed or held. SetData must run first, since UpgradeButton reads the stored info.
 * StartMulUpgrade begins repeated upgrades after 0.3 seconds at AddPerSec calls a second, and
 * CancelMulUpgrade stops them. Each tick re-checks the upgrade state and then upgrades or shows a
 * tip. Every method first defers to its static XLua hotfix delegate when one is set.
 */
namespace UI
{
    using GameClient;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class TalentListItem : MonoBehaviour
    {
        public UILabel labName;
        public UILabel labLevel;
        public UILabel labCost;
        public UISprite sprTalentIcon;
        public UISprite sprframe;
        public UISprite sprAddIcon;
        public Color32 normalColor;
        public Color32 notEnoughColor;
        public CommonItemIcon chipIcon;
        public CommonButton butAdd;
        public CharacterTalentButton butShowInfo;
        public GameObject goEffect;
        private TalentInfo info;
        /// <summary>
        /// Upgrades per second while the button is held; the constructor sets 8, which gives a
        /// 0.125 second repeat interval.
        /// </summary>
        private float AddPerSec;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetData;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_StartMulUpgrade;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_CancelMulUpgrade;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_UpgradeButton;

        public TalentListItem()
        {
            // These are constructor defaults; serialized inspector values replace them when Unity
            // deserializes the component.
            this.normalColor = Color.white;
            this.notEnoughColor = Color.red;
            this.AddPerSec = 8f;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public void SetData(TalentInfo _info)
        {
            if (__Hotfix0_SetData != null)
            {
                __Hotfix0_SetData.Invoke(this, _info);
            }
            else
            {
                // A null item leaves both the row and the stored info unchanged.
                if (_info == null)
                {
                    return;
                }
                this.info = _info;
                this.labName.text = this.info.Data.Name;
                this.labLevel.text = !this.info.Unlocked ? UIData.ColorText("未解锁", UIData.DarkRedForText) : ("Lv." + this.info.Level);
                this.sprTalentIcon.atlas = UIData.GetUIAtlas(this.info.Data.Icon.AtlasName);
                this.sprTalentIcon.spriteName = this.info.Data.Icon.SpriteName;
                this.chipIcon.SetItemIconData(this.info.Hero.SoulStone, this.info.UpgradeSoulStoneCost, "x");
                this.labCost.text = "x" + this.info.UpgradeSoulStoneCost;
                this.butShowInfo.info = this.info;
                // The add button shows only once the talent upgrade function is unlocked. The chip
                // icon shows only when the upgrade costs more than zero stones.
                this.butAdd.gameObject.SetActive(Client.Talent.GetUpgradeFunc().Unlocked);
                this.chipIcon.gameObject.SetActive(this.info.UpgradeSoulStoneCost > 0);
                switch (this.info.GetUpgradeState())
                {
                    case TalentUpgradeState.CanUpgrade:
                        this.sprAddIcon.color = Color.white;
                        this.labCost.color = this.normalColor;
                        this.butAdd.IsEnable = true;
                        break;

                    // Max level and a full soul stone slot both gray out the add icon and disable
                    // the button. The cost turns red only if the hero's current stones fall short,
                    // for example 5 held against a cost of 8.
                    case TalentUpgradeState.MaxLevel:
                    case TalentUpgradeState.SoulStoneFull:
                        this.sprAddIcon.color = UIData.Gray;
                        this.labCost.color = (this.info.Hero.NowSoulStone < this.info.UpgradeSoulStoneCost) ? this.notEnoughColor : this.normalColor;
                        this.butAdd.IsEnable = false;
                        break;

                    // A shortage of stones keeps the button enabled, so pressing it reaches
                    // UpgradeButton, which shows the shortage tip.
                    case TalentUpgradeState.NoSoulStone:
                        this.sprAddIcon.color = Color.white;
                        this.labCost.color = this.notEnoughColor;
                        this.butAdd.IsEnable = true;
                        break;
                }
            }
        }

        public void StartMulUpgrade()
        {
            if (__Hotfix0_StartMulUpgrade != null)
            {
                __Hotfix0_StartMulUpgrade.Invoke(this);
            }
            else
            {
                // InvokeRepeating calls UpgradeButton by its name string, so renaming that method
                // stops the repeat without any compile error.
                base.InvokeRepeating("UpgradeButton", 0.3f, 1f / this.AddPerSec);
            }
        }

        public void CancelMulUpgrade()
        {
            if (__Hotfix0_CancelMulUpgrade != null)
            {
                __Hotfix0_CancelMulUpgrade.Invoke(this);
            }
            else
            {
                base.CancelInvoke("UpgradeButton");
            }
        }

        public void UpgradeButton()
        {
            if (__Hotfix0_UpgradeButton != null)
            {
                __Hotfix0_UpgradeButton.Invoke(this);
            }
            else
            {
                // The state is read again on every tick. A held button therefore stops upgrading
                // once the stones run out, but the repeat keeps firing and shows a tip each time
                // until CancelMulUpgrade runs.
                switch (this.info.GetUpgradeState())
                {
                    case TalentUpgradeState.CanUpgrade:
                        this.info.Upgrade(null);
                        CharacterBoard.instance.DataUpdate();
                        this.goEffect.SetActive(true);
                        break;

                    case TalentUpgradeState.MaxLevel:
                        DialogRootController.instance.ShowTipDialog("当前星级天赋已是最高级");
                        break;

                    case TalentUpgradeState.SoulStoneFull:
                        DialogRootController.instance.ShowTipDialog("当前星级注入灵魂石已满");
                        break;

                    case TalentUpgradeState.NoSoulStone:
                        DialogRootController.instance.ShowTipDialog("灵魂石数量不足");
                        break;
                }
            }
        }
    }
}
