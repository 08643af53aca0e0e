/*
 * Plus button that upgrades one skill of the shown hero. A click adds once, and holding repeats
 * the add until release. Each frame, Update polls the skill's CanUpgrade flag and regrays the plus
 * sprites when it changes. AddOnece upgrades when allowed; otherwise it shows a gold tip or the
 * buy-skill-point prompt, at most once per press.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace UI {
	public class SkillAddButton : MonoBehaviour {

        public int skillIndex;
        public UISprite[] sprAdd;
        public BoxCollider colAdd;
        public GameObject goEffect;
        bool canBeUpgrade = false;

        /// <summary>
        /// Repeat rate while held: after a 0.3 s delay, adds come every 1/8 = 0.125 s.
        /// </summary>
        float AddPerSec = 8;

        void OnEnable()
        {
            CheckEnable();
        }

        /// <summary>
        /// Limits the gold and skill point prompts to one per press; it is reset on both press and
        /// release.
        /// </summary>
        bool showTip = false;

        private void Update()
        {
            //判断可升级状态，以便显示表现
            if (canBeUpgrade != UIInfo.ShowHeroInfo.Skills[skillIndex].CanUpgrade)
            {
                canBeUpgrade = UIInfo.ShowHeroInfo.Skills[skillIndex].CanUpgrade;
                CheckEnable();
            }
        }

        void OnPress(bool isPressed)
        {
            if(isPressed)
            {
                showTip = false;
                InvokeRepeating("AddOnece", 0.3f, 1 / AddPerSec);
            }
            else
            {
                CancelInvoke("AddOnece");
                showTip = false;
            }
        }

		void OnClick () {

            // A click adds once in addition to any adds the hold already fired during the press.
            AddOnece();
		}

        void AddOnece()
        {
            SystemFunc func = Client.Skill.GetUpgradeFunc();
            if (func.Unlocked)
            {
                switch (UIInfo.ShowHeroInfo.Skills[skillIndex].GetUpgradeState())
                {
                    case SkillUpgradeState.CanUpgrade:
                        //升级
                        UIInfo.ShowHeroInfo.Skills[skillIndex].Upgrade();
                        //播升级效果
                        goEffect.SetActive(true);
                        //刷新英雄显示
                        CharacterBoard.instance.DataUpdate();
                        CheckEnable();
                        break;
                    case SkillUpgradeState.NoGold:
                        if (!showTip)
                        {
                            UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                            showTip = true;
                        }
                        break;
                    case SkillUpgradeState.NoSkillPoint:
                        if (!showTip)
                        {
                            BuySkillPointButton.instance.BuySkillPoint();
                            showTip = true;
                        }

                        break;
                }
            }
            else
            {
                //添加Tip
                DialogRootController.instance.ShowTipDialog(func.Description);
            }
        }

        public void CheckEnable()
        {
            // Gray when the skill is at max level or the skill upgrade function is locked. White
            // in every other state, including NoGold and NoSkillPoint.
            if (UIInfo.ShowHeroInfo.Skills[skillIndex].GetUpgradeState() == SkillUpgradeState.MaxLevel || !Client.Skill.GetUpgradeFunc().Unlocked)
            {
                for (int i = 0; i < sprAdd.Length; i++)
                    sprAdd[i].color = UIData.Gray;
            }
            else
            {
                for (int i = 0; i < sprAdd.Length; i++)
                    sprAdd[i].color = Color.white;
            }
        }
    }
}
