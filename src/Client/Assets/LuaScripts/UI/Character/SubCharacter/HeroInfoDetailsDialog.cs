/*
 * Fills a hero detail panel from a HeroInfo: the attribute text and icon, then the rune stones,
 * skills and talents in that order. OnEnable loads UIInfo.ShowHeroInfo each time the panel
 * appears. SetData can also be called directly, and the helpers all read the hero it stored.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
	public class HeroInfoDetailsDialog : MonoBehaviour {

        public CommonHeroIconBase heroIcon;
        public UILabel txtAttr;
        public List<EquipmentIconBase> Equips;
        public List<CommonItemIcon> Skills;
        public List<CommonItemIcon> Talent;
        private HeroInfo info;

       

        void OnEnable()
        {
            SetData(UIInfo.ShowHeroInfo);
        }

        public void SetData(HeroInfo info)
        {
            // A null hero returns before anything is stored, so the panel keeps whatever it showed
            // last.
            if (info == null)
                return;

            this.info = info;
            SetBaseInfo();
            SetEquip();
            SetSkill();
            SetTalent();
        }

        void SetBaseInfo()
        {
            //英雄属性
            txtAttr.text = info.GetAttributeString();
            heroIcon.SetData(info);
        }
        void SetEquip()
        {
            // The loop is bounded by the hero's rune count, so Equips needs at least that many
            // slots.
            for (int i = 0; i < info.RuneStones.Count; i++)
            {
                Equips[i].SetInfo(info.RuneStones[i]);
            }
        }
        

        void SetSkill()
        {
            // This loop is bounded by the UI slot count instead, so the hero must have at least as
            // many skills as there are Skills slots.
            for (int i = 0; i < Skills.Count; i++)
            {
                Skills[i].sprIcon.atlas = UIData.GetUIAtlas(info.Skills[i].Data.Icon.AtlasName);
                Skills[i].sprIcon.spriteName = info.Skills[i].Data.Icon.SpriteName;
                Skills[i].labName.text = info.Skills[i].Data.Name;
                Skills[i].labAmount.text = "Lv." + info.Skills[i].Level;
                // An unlocked skill gets normal colors and its level. A locked skill is grayed,
                // and its level text is replaced by a message naming the rating that unlocks it.
                if (info.Skills[i].Unlocked)
                {
                    Skills[i].sprIcon.color = Color.white;
                    Skills[i].sprFrame.color = UIData.CyanForLight;
                    Skills[i].labAmount.text = "Lv." + info.Skills[i].Level;


                }
                else
                {
                    Skills[i].sprIcon.color = UIData.GrayAlpha;
                    Skills[i].sprFrame.color = UIData.Gray;
                    Skills[i].labAmount.text ="进阶到"+info.Skills[i].UnlockRatingData.Name+"后解锁";
                }
            }

        }

        void SetTalent()
        {
            // The loop is bounded by the hero's talent count, so Talent needs at least that many
            // slots.
            for (int i = 0; i < info.Talents.Count; i++)
            {
                Talent[i].sprIcon.atlas = UIData.GetUIAtlas(info.Talents[i].Data.Icon.AtlasName);
                Talent[i].sprIcon.spriteName = info.Talents[i].Data.Icon.SpriteName;
                Talent[i].labName.text = info.Talents[i].Data.Name;
                Talent[i].labAmount.text = "Lv." + info.Talents[i].Level;
            }

        }
	}
}
