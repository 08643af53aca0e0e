/*
 * Race filter tabs for the hero list. Enabled tags add themselves to a static list, so a click can
 * refresh the selected/unselected look of every tag. SetTagData, called by HeroListBoard, either
 * binds a career or disables and hides the tag when given null. A click selects the race through
 * HeroListBoard and then updates all tags against UIInfo.ShowHeroClass.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
using XLua;
namespace UI
{
	[Hotfix]
	public class HeroListTag : MonoBehaviour {
		
		/// <summary>
		/// Holds only enabled tags, since OnDisable removes each one.
		/// </summary>
		public static List<HeroListTag> list = new List<HeroListTag>();

		private CareerData  data;


		public UILabel[] labTagText;
		public int heroClass;

		public GameObject goActive;
		public GameObject goDisactive;

		public BoxCollider colButton;
		public UISprite sprButton;
		

		void OnEnable()
		{
			list.Add(this);
			SetThisActive();
		}
		
		void OnDisable()
		{
			list.Remove(this);
		}
		
		/// <summary>
		/// 设置英雄种族信息
		/// </summary>
		/// <param name="_data">data</param>
		public void SetTagData(CareerData _data)
		{
			// A null career turns off the collider and makes the button fully transparent, so the
			// tag cannot be clicked.
			if (_data == null)
			{
				colButton.enabled = false;
				
				sprButton.alpha = 0;
				return;
			}
			else
			{
				//可以点击
				colButton.enabled = true;
				
				sprButton.alpha = 1f;
			}
			
			data = _data;
			
			for (int i = 0; i < labTagText.Length; i++)
			{
				labTagText[i].text = _data.Name;
			}
			
		}
		
		/// <summary>
		/// OnClick this instance.
		/// </summary>
		void OnClick()
		{
			// Clicking the tag that is already selected does nothing.
			if (UIInfo.ShowHeroClass == heroClass)
			{
				return;
			}
			
			if (data == null)
			{
				// A tag with no career selects race 0.
				HeroListBoard.instance.SetRaceData (0);
			}
			else
			{
				HeroListBoard.instance.SetRaceData (data.ID);
			}
			
			SetAllActive ();
		}
		
		#region 私有函数
		
		/// <summary>
		/// 设置当前标签是否可交互
		/// </summary>
		public void SetThisActive()
		{
			//激活标签与未激活的标签变化
			if (goActive != null)
			{
				
				// goActive shows only when this tag's heroClass matches the selected class, and
				// goDisactive shows in every other case.
				if (UIInfo.ShowHeroClass == heroClass)
				{
					if (!goActive.activeSelf)
					{
						goActive.SetActive (true);
					}
				}
				else
				{
					if (goActive.activeSelf)
					{
						goActive.SetActive (false);
					}
				}
			}
			
			if (goDisactive != null)
			{
				
				if (UIInfo.ShowHeroClass != heroClass)
				{
					if (!goDisactive.activeSelf)
					{
						goDisactive.SetActive(true);
					}
				}
				else
				{
					if (goDisactive.activeSelf)
					{
						goDisactive.SetActive(false);
					}
				}
			}
			
		}
		
		
		/// <summary>
		/// 设置标签交互
		/// </summary>
		private void SetAllActive()
		{
			for (int i = 0; i < list.Count; i++)
			{
				list[i].SetThisActive();
			}
		}
		#endregion
	}
}
