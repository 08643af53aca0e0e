/*
 * Category tabs for the bag. Every enabled tab registers in a static list. A click switches the
 * board's class and then re-highlights all registered tabs from UIInfo.ShowItemClass.
 * SetItemListInfo must write that field before SetAllActive reads it.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace UI
{
	public class PackageTagButton : MonoBehaviour
	{
		private void OnEnable()
		{
			PackageTagButton.list.Add(this);
			this.SetThisActive();
		}

		private void OnDisable()
		{
			PackageTagButton.list.Remove(this);
		}

		private void OnClick()
		{
			// Clicking the tab already shown does nothing.
			if (UIInfo.ShowItemClass == this.itemClass)
			{
				return;
			}
			PackageBoard.instance.SetItemListInfo(this.itemClass);
			this.SetAllActive();
		}

		/// <summary>
		/// goActive is shown and goDisactive hidden only on the tab that matches the current class;
		/// either object may be null. The activeSelf checks skip SetActive calls that would change
		/// nothing.
		/// </summary>
		public void SetThisActive()
		{
			if (this.goActive != null)
			{
				if (UIInfo.ShowItemClass == this.itemClass)
				{
					if (!this.goActive.activeSelf)
					{
						this.goActive.SetActive(true);
					}
				}
				else if (this.goActive.activeSelf)
				{
					this.goActive.SetActive(false);
				}
			}
			if (this.goDisactive != null)
			{
				if (UIInfo.ShowItemClass == this.itemClass)
				{
					if (this.goDisactive.activeSelf)
					{
						this.goDisactive.SetActive(false);
					}
				}
				else if (!this.goDisactive.activeSelf)
				{
					this.goDisactive.SetActive(true);
				}
			}
		}

		private void SetAllActive()
		{
			for (int i = 0; i < PackageTagButton.list.Count; i++)
			{
				PackageTagButton.list[i].SetThisActive();
			}
		}

		public ItemClass itemClass;

		public GameObject goActive;

		public GameObject goDisactive;

		/// <summary>
		/// Shared by all tabs. Disabled tabs drop out of it and resync when they are enabled again.
		/// </summary>
		public static List<PackageTagButton> list = new List<PackageTagButton>();
	}
}
