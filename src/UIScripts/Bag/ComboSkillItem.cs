/*
 * Fills one combo skill cell with a level label (or a locked-state text when the player doesn't
 * own the skill), the skill icon, and one hero icon per participating hero. UpgradeButton opens
 * ComboSkillBoard for the stored data.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class ComboSkillItem : MonoBehaviour
    {
        public CommonHeroIcon[] HeroIcons;
        public UISprite SprSkill;
        public UILabel LabLv;
        private ComboSkillData data;

        public void SetData(ComboSkillData combo)
        {
            data = combo;
            // A null MyInfo means no owned instance of the skill, so no level is shown.
            if (data.MyInfo != null)
            {
                LabLv.text = "Lv." + data.MyInfo.Skill.Level.ToString();
            }
            else
            {
                LabLv.text = "未解锁";
            }
            SprSkill.atlas = UIData.GetUIAtlas(data.Skill.Icon.AtlasName);
            SprSkill.spriteName = data.Skill.Icon.SpriteName;
            var heroList = data.GetHeroDatas();
            // Icon slots beyond the hero count are hidden, and any heroes beyond the slot count
            // are not shown.
            for (int i = 0; i < HeroIcons.Length; i++)
            {
                if (i < heroList.Count)
                {
                    var heroInfo = heroList[i].MyInfo;
                    if (heroInfo != null)
                    {
                        HeroIcons[i].SetData(heroInfo);
                    }
                    else
                    {
                        // For a hero the player does not own, a hero info built by CreateHeroInfo
                        // fills the icon.
                        HeroIcons[i].SetData(heroList[i].CreateHeroInfo());
                    }
                    HeroIcons[i].gameObject.SetActive(true);
                }
                else
                {
                    HeroIcons[i].gameObject.SetActive(false);
                }
            }
        }

        public void UpgradeButton()
        {
            ComboSkillBoard.Show(data);                     
        }
    }
}
