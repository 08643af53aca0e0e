/*
 * Runs the main-menu tab buttons, each of which grows and swaps its shown objects while its tab is
 * selected. Every instance joins a shared static list on Awake and leaves it on OnDestroy, and
 * selecting one deselects the others through that list. Each LateUpdate eases the scale toward its
 * target and syncs the selection with the controller's current menu type. A click checks that the
 * tab's feature is unlocked, sets menu state in UIInfo, then opens the menu.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
namespace UI
{
    public class MainButton : MonoBehaviour
	{
		/// <summary>
		/// Shared by all instances, so one selection can clear the others.
		/// </summary>
		private static List<MainButton> mainButtonList = new List<MainButton> ();
		//确认选中时的大小
		private Vector3 iScale = new Vector3 (1.2f,1.2f,1.2f);
		private Vector3 scale = Vector3.one;
		//确认按钮对应界面
		public MenuType type = MenuType.Main;
		//按钮自身sprite，用来控制变灰
		public UISprite sprButton;
		//选中时出现的gameobject列表
		public GameObject[] goActive;
		//未选中时出现的gameobject列表
		public GameObject[] goDisactive;
		//修改大小过程所用时间
		public float smoothTime = 0.1f;

		//是否选中状态，修改选中时调用Setgoactive
		private bool iValue;
		public bool isSelected
		{
			get
			{
				return iValue;
			}
			set
			{
				// Skipping unchanged values keeps SetGoActive from re-running every frame, since
				// CheckScale assigns the same state each frame.
				if (iValue == value)
				{
					return;
				}
				else
				{
					iValue = value;
	                    SetGoActive(iValue);
				}
			}
		}
		private void Awake()
		{
			mainButtonList.Add (this);
		}
		private void OnDestroy()
		{
			mainButtonList.Remove (this);
		}
		private void OnEnable()
        {
            SetButtonActive();
			// Reapplies the stored selection directly, because the setter would skip an unchanged
			// value.
			SetGoActive (iValue);
		}
		void Start ()
		{
		}
		private Vector3 scaleSpeed;
		void LateUpdate ()
		{
			CheckScale (type);
		}

		private void OnDisable()
		{
		}
		private void SetGoActive(bool _isSelected)
		{
			if (_isSelected)
			{
				scale = iScale;
                // The others are deselected through their setter, so they also shrink back and
                // swap their own objects.
                for (int i = 0; i < mainButtonList.Count; i++)
                {
                    if (mainButtonList[i] != this)
                    {
                        mainButtonList[i].isSelected = false;
                    }
                }
			}
			else
			{
				scale = Vector3.one;
			}
			for (int i = 0; i < goActive.Length; i++)
			{
				if(goActive[i].activeSelf!= _isSelected)
				{
					goActive[i].SetActive(_isSelected);
				}
			}
			for (int i = 0; i < goDisactive.Length; i++)
			{
				if(goDisactive[i].activeSelf== _isSelected)
				{
					goDisactive[i].SetActive(!_isSelected);
				}
			}
		}

		/// <summary>
		/// 检查watch scale
		/// </summary>
		/// <param name="_type">Menu type.</param>
		private void CheckScale(MenuType _type)
		{
			if (transform.localScale != scale)
			{
				// SmoothDamp eases toward 1.2 or 1 over about smoothTime seconds and keeps the
				// velocity in scaleSpeed between frames.
				transform.localScale = Vector3.SmoothDamp (transform.localScale, scale, ref scaleSpeed, smoothTime);
			}
			// Selection follows the controller's current menu every frame, so a menu opened
			// elsewhere also highlights this button.
			if (MainNGUIController.Instance.CurrentMenuType == _type)
			{
                isSelected = true;
			}
			else if (MainNGUIController.Instance.CurrentMenuType != _type)
			{
                isSelected = false;
			}
		}

		private void OnClick()
		{
			// MenuType.None marks a feature that is not open, and SetButtonActive also grays the
			// button for it.
			if (type == MenuType.None)
			{
                DialogRootController.instance.ShowTipDialog("该功能尚未开启");
				return;
			}
			switch (type)
			{
			case MenuType.Adventure:
				if (!Client.Campaign.GetFunc(CampaignType.Normal).Unlocked)
				{
                    DialogRootController.instance.ShowTipDialog(Client.Campaign.GetFunc(CampaignType.Normal).Description);
                    return;
				}
				break;
			case MenuType.Arena:
				if (!Client.Arena.GetFunc().Unlocked)
				{
                    DialogRootController.instance.ShowTipDialog(Client.Arena.GetFunc().Description);
					return;
				}
				UIInfo.CanUpdateEnemy = true;
				break;
			// Both store types are gated by the normal shop and open with the normal shop type.
			case MenuType.NormalStore:
            case MenuType.ArenaStore:
				if (!Client.Shop.GetFunc(ShopType.Normal).Unlocked)
				{
                    DialogRootController.instance.ShowTipDialog(Client.Shop.GetFunc(ShopType.Normal).Description);
					return;
				}
				UIInfo.ShowShopType = ShopType.Normal;
				break;
            case MenuType.HeroList:
                UIInfo.ShowHeroClass = HeroClassType.All;
                break;
			default:
				break;
			}
            // Selecting before ShowMenu highlights this button at once instead of waiting for the
            // next LateUpdate sync.
            isSelected = true;
            MenuRootController.instance.ShowMenu(type);
		}

		/// <summary>
		/// Grays the sprite by the same unlock rules that OnClick checks, and falls back to this
		/// object's own UISprite when none is assigned.
		/// </summary>
		private void SetButtonActive()
		{
			if (sprButton == null)
			{
				sprButton = GetComponent<UISprite> ();
			}
			bool enable = true;
			switch (type)
			{
			case MenuType.None:
				enable = false;
				break;
			case MenuType.Adventure:
				if (!Client.Campaign.GetFunc(CampaignType.Normal).Unlocked)
				{
					enable = false;
				}
				break;
			case MenuType.Arena:
				if (!Client.Arena.GetFunc().Unlocked)
				{
					enable = false;
				}
				break;
            case MenuType.NormalStore:
            case MenuType.ArenaStore:
                if (!Client.Shop.GetFunc(ShopType.Normal).Unlocked)
				{
					enable = false;
				}
				break;
			default:
				break;
			}
			if (enable)
			{
				sprButton.color = Color.white;
			}
			else
			{
				sprButton.color = UIData.Gray;
			}
		}
    }
}
