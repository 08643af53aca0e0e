/*
 * Menu page for one combo skill, showing hero icons, skill icon, name, type, cooldown, damage
 * class, description and the material list. Show stores the skill in the static ComboSkill and
 * opens the menu. OnEnable and UpdateData rebuild everything from that static, so Show must run
 * before the page is enabled. A skill with no MyInfo is shown as locked, using placeholder info.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using GameClient;
using XLua;

namespace UI
{
    public class ComboSkillBoard : MonoBehaviour
    {
		public static ComboSkillBoard instance=null;

		public CommonHeroIcon[] HeroIcons;
		public UISprite sprIcon;
		public UILabel labName;
		public UILabel labLevel;
		public UILabel labType;
		public UILabel labCD;
		public UILabel labClass;
		public UILabel labDescribe;

		public UIScrollView scrollDesc;

		public ComboSKillItemList ItemList;

		public UnityEngine.GameObject goThumb;
		public UIEffectDialog effect;

		public static ComboSkillData ComboSkill;

		/// <summary>
		/// The thumbnail is hidden while the effect plays and shown again when it stops.
		/// </summary>
		void OnEffectPlay(bool b)
		{
			goThumb.SetActive(!b);
		}
		[LuaCallCSharp]
		public static void Show(ComboSkillData data)
		{
			ComboSkill = data;
			MenuRootController.instance.ShowMenu(MenuType.ComboSkill, false, 1);
		}
		[LuaCallCSharp]
		void Awake()
		{
			instance = this;
		}
		[LuaCallCSharp]
		void OnEnable()
		{
			// Hidden on every enable until an effect signals that it stopped.
			goThumb.SetActive(false);
			this.effect.onPlay += OnEffectPlay;
			SetData();
		}
		[LuaCallCSharp]
		public void UpdateData()
		{
			SetData();
		}

		void SetData()
		{
			SetHeros(ComboSkill);
			SetSkillInfo(ComboSkill.MyInfo);
			SetSkillData(ComboSkill.Skill);
			SetItemList(ComboSkill.MyInfo);
		}
		[LuaCallCSharp]
		public void SetSkillInfo(ComboSkillInfo info)
		{
			if (info != null)
			{
				labLevel.text = "Lv." + info.Level;
				labDescribe.text = info.Skill.GetDescription();
			}
			else
			{
				labLevel.text = UIData.ColorText("未解锁", UIData.DarkRedForText);
				// Builds a detached SkillInfo with level -1 only to get a description for the
				// locked skill.
				GameClient.SkillInfo skillInfo = new GameClient.SkillInfo(null, ComboSkill.Skill, -1);
				labDescribe.text = skillInfo.GetDescription();
			}
		}
		[LuaCallCSharp]
		public void SetItemList(ComboSkillInfo info)
		{
			if (info != null)
			{
				ItemList.SetData(info.GetIntensifier());
			}
			else
			{
				// Placeholder info at level 1, so the material list can be shown for a skill the
				// player lacks.
				info = new ComboSkillInfo(ComboSkill, 1, 0);
				ItemList.SetData(info.GetIntensifier());
			}
		}

		void SetSkillData(SkillData data)
		{
			if (data != null)
			{
				sprIcon.atlas = UIData.GetUIAtlas(data.Icon.AtlasName);
				sprIcon.spriteName = data.Icon.SpriteName;
				labName.text = data.Name;
				scrollDesc.ResetPosition();
				if (data.Initiative)
				{
					labType.text = "主动";
				}
				else
				{
					labType.text = "被动";
				}
				// One decimal place, so 2.5 shows as "2.5秒" and 3 as "3.0秒".
				labCD.text =data.CDTime.ToString("0.0") + "秒";

				// Physical is checked first, so a skill with both earnings above zero is labelled
				// 物理.
				if ((float)data.PEarnings > 0)
				{
					labClass.text = "物理";
					labClass.color = new Color32(111, 191, 34, 255);
				}
				else if ((float)data.MEarnings > 0)
				{
					labClass.text = "魔法";
					labClass.color = new Color32(34, 178, 253, 255);
				}
				else
				{
					labClass.text = "无";
					labClass.color = new Color32(156, 52, 42, 255);
				}
			}
		}
		void SetHeros(ComboSkillData data)
		{
			if (data == null)
			{
				return;
			}
			List<HeroData> list=data.GetHeroDatas();
			// Icons beyond the hero count are hidden: with four icons and two heroes, icons 0 and
			// 1 are filled and icons 2 and 3 are hidden.
			for (int i = 0; i < HeroIcons.Length; i++)
			{
				if (i < list.Count)
				{
					HeroInfo heroInfo = list[i].MyInfo;
					if (heroInfo != null)
					{
						HeroIcons[i].SetData(heroInfo);
					}
					else
					{
						// Heroes the player lacks get info built from their data.
						HeroIcons[i].SetData(list[i].CreateHeroInfo());
					}
					HeroIcons[i].gameObject.SetActive(true);
				}
				else
				{
					HeroIcons[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
