/*
 * Drives one hero row in the fight-preparation list and the icon that flies from it into a team
 * slot. The row shows the hero icon and a selected mark, plus an HP bar and dead marker in
 * Conquest. A click adds the hero to a slot through FightPrepareBoard, or sends an already placed
 * icon back. A long press or sideways drag spawns an icon that follows the mouse. Update keeps the
 * row in step with data.flyIcon, which the row and the board share.
 */
using System;
using GameClient;
using UnityEngine;

namespace UI
{
	public class FightHeroItem : BaseListItem
	{
		public CommonHeroIcon icon;
		public UIProgressBar barHP;
		public GameObject selected;
		public GameObject goDied;
		public UIWidget widWorking;
		public ListItemName selectHero = ListItemName.FightFlyHeroIcon;
		public BoxCollider buttonCollider;
		public UIDragScrollView dragScrollView;
		
		//UI数据
		public FightHeroData data;
		private bool isOnPress;
		private bool isOnScroll;
		private float onPressTime = -1f;
		private float onPressTimeMin = 0.5f;
		public override void OnSetItemData(int index, object obj)
		{
			base.OnSetItemData(index, obj);
			// The data is compared by reference, so passing the same object again only redraws the
			// row.
			if (data != (FightHeroData)obj)
			{
				data = (FightHeroData)obj;
				SetHeroItemData(data);
			}
			else
			{
				RefreshData();
			}
		}
		public override void OnStopedList()
		{
			base.OnStopedList();
		}
		public override void RefreshData()
		{
			base.RefreshData();
			SetHeroItemData(data);
		}
		public void SetHeroItemData(FightHeroData _data)
		{
			_data.heroInfo.GetIcon();
			icon.SetData(_data.heroInfo);
			// In Conquest, a ConquestLife of zero or less shows the dead marker and hides
			// widWorking. Other modes hide both the bar and the marker.
			if (UIInfo.FightClass == FightPrepareClass.Conquest)
			{
				barHP.gameObject.SetActive(true);
				barHP.value = _data.heroInfo.ConquestLife;
				if (barHP.value <= 0f)
				{
					goDied.SetActive(true);
					widWorking.alpha = 0f;
				}
				else
				{
					goDied.SetActive(false);
					widWorking.alpha = 1f;
				}
			}
			else
			{
				barHP.gameObject.SetActive(false);
				goDied.SetActive(false);
				widWorking.alpha = 1f;
			}
			// The row's GameObject is stored on the shared data, and the row is renamed to the
			// hero ID.
			data.listGO = gameObject;
			selected.SetActive(data.isSelect);
			gameObject.name = data.heroInfo.Data.ID.ToString();
		}
		private void Update()
		{
			// A missing or destroyed fly icon clears the selection. While the icon is parented
			// under moveParent (being dragged), the collider is off so the row can't be clicked.
			// Once the icon is placed elsewhere, the collider is turned back on.
			if (data.flyIcon == null)
			{
				if (data.isSelect)
				{
					data.isSelect = false;
					selected.SetActive(false);
				}
				if (!buttonCollider.enabled)
				{
					buttonCollider.enabled = true;
				}
			}
			else if (data.flyIcon.transform.parent == FightPrepareBoard.instance.moveParent)
			{
				if (buttonCollider.enabled)
				{
					buttonCollider.enabled = false;
				}
			}
			else if (!buttonCollider.enabled)
			{
				buttonCollider.enabled = true;
			}
			// A timer of -1 means no press is being timed. For example, a press sets it to 0, and
			// once it passes 0.5 s with the press still held, an icon is spawned to follow the
			// mouse. List scrolling is then turned off.
			if (onPressTime >= 0f)
			{
				onPressTime += Time.deltaTime;
			}
			if (isOnPress && onPressTime > onPressTimeMin)
			{
				CreatIcon(-1);
				onPressTime = -1f;
				dragScrollView.enabled = false;
			}
		}
		private void OnClick()
		{
			// AutoAddTeamMember returns a slot index, or -1 when none is free, in which case the
			// team slots are highlighted instead.
			if (data.isSelect)
			{
				data.isSelect = false;
				selected.SetActive(false);
				data.flyIcon.SendMessage("FlyOut");
			}
			else
			{
				int teamIndex = FightPrepareBoard.instance.AutoAddTeamMember(data.heroInfo);
				if (teamIndex == -1)
				{
					FightPrepareBoard.instance.ShowTeamLight();
				}
				else
				{
					CreatIcon(teamIndex);
				}
			}
		}
		private void OnPress(bool isButtonDown)
		{
			// Only unselected heroes start the long-press timer. Releasing clears both gesture
			// flags and restores list scrolling.
			if (isButtonDown)
			{
				if (!data.isSelect)
				{
					isOnPress = true;
					onPressTime = 0f;
				}
			}
			else
			{
				isOnPress = false;
				isOnScroll = false;
				if (!dragScrollView.enabled)
				{
					dragScrollView.enabled = true;
				}
			}
		}
		private void OnDrag(Vector2 delta)
		{
			if (!data.isSelect)
			{
				// Any move over 1 cancels the long press. A horizontal move over 5 spawns an icon
				// unless an earlier vertical move over 3 has already marked the gesture as a
				// scroll. For example, (0,4) then (6,0) spawns nothing. CreatIcon sets isSelect,
				// so later drags in the same gesture skip this block.
				if (Mathf.Abs(delta.x) > 1f || Mathf.Abs(delta.y) > 1f)
				{
					isOnPress = false;
				}
				if (Mathf.Abs(delta.x) > 5f && !isOnScroll)
				{
					CreatIcon(-1);
					onPressTime = -1f;
					dragScrollView.enabled = false;
				}
				if (Mathf.Abs(delta.y) > 3f)
				{
					isOnScroll = true;
				}
			}
		}
		/// <summary>
		/// The prefab is loaded by selectHero's name and placed at the row under moveParent. Index
		/// -1 makes it the board's movingIcon, which follows the mouse. Any other index stores it
		/// in flyIcons and seats it in that slot.
		/// </summary>
		private void CreatIcon(int _index = -1 )
		{
			data.isSelect = true;
			selected.SetActive(true);
			UnityEngine.Object prefab = MainNGUIController.Instance.LoadMenuAsObject(selectHero.ToString(), ListItemName.None);
			GameObject iconObject = UnityEngine.Object.Instantiate(prefab, transform.position, transform.rotation) as GameObject;
			iconObject.name = prefab.name;
			iconObject.transform.parent = FightPrepareBoard.instance.moveParent;
			iconObject.transform.localScale = Vector3.one;
			data.flyIcon = iconObject;
			if (_index == -1)
			{
				FightPrepareBoard.instance.movingIcon = iconObject.GetComponent<HeroIconFlyItem>();
				FightPrepareBoard.instance.movingIcon.CheckIconData(data);
				FightPrepareBoard.instance.movingIcon.FollowMouse();
			}
			else
			{
				FightPrepareBoard.instance.flyIcons[_index] = iconObject.GetComponent<HeroIconFlyItem>();
				FightPrepareBoard.instance.flyIcons[_index].CheckIconData(data);
				FightPrepareBoard.instance.flyIcons[_index].SetIconParent(_index, true);
			}
		}
	}
}
