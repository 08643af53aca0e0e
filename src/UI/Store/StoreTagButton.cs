/*
 * Tab buttons for switching shops. Every tag that has received data is kept in the static
 * shopTagList, and clicking a tag deselects the others and loads its shop into StoreBoard. Each
 * tag follows its shop's NotifyMark to show a red dot, subscribing only while enabled, and swaps
 * its selected and unselected objects through IsSelected.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;
using Game;
using XLua;

namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class StoreTagButton : MonoBehaviour
    {
        /// <summary>
        /// Shared by every tag; entries are added in SetTagData and removed in OnDestroy.
        /// </summary>
        public static List<StoreTagButton> shopTagList = new List<StoreTagButton>();

        public UISprite sprRedPoint;

        public UILabel[] labName;

        public GameObject[] goEnable;

        public GameObject[] goDisable;

        ShopInfo info;

        bool isSelected = false;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Setting the same value does nothing, so the enable and disable objects change
                // only on a real change.
                if (isSelected == value)
                {
                    return;
                }

                isSelected = value;

                SetTagSelected(value);
            }
        }

        void OnEnable()
        {
            // Selects itself when its shop matches the shown shop type; a tag with no data yet is
            // deselected.
            if (info != null && info.Data.ShopType == UIInfo.ShowShopType)
            {
                IsSelected = true;
            }
            else
            {
                IsSelected = false;
            }

            if (info != null)
            {
                info.NotifyMark.OnChange += IsRedPointShow;
            }
        }

        void OnDisable()
        {
            if (info != null)
            {
                info.NotifyMark.OnChange -= IsRedPointShow;
            }
        }

        void OnDestroy()
        {
            shopTagList.Remove(this);
        }

        public void IsRedPointShow(bool _isShow)
        {
            // Hides the dot through alpha rather than by deactivating it.
            sprRedPoint.alpha = _isShow ? 1 : 0;
        }

        public void SetTagData(ShopInfo _info)
        {
            // Handlers are swapped only while enabled, matching OnEnable and OnDisable, so a
            // disabled tag does not gain a second handler when it is re-enabled.
            if (info != null && isActiveAndEnabled)
            {
                info.NotifyMark.OnChange -= IsRedPointShow;
            }
            info = _info;
            if (info != null && isActiveAndEnabled)
            {
                info.NotifyMark.OnChange += IsRedPointShow;
            }
            if (!shopTagList.Contains(this))
            {
                shopTagList.Add(this);
            }
            for (int i = 0; i < labName.Length; i++)
            {
                labName[i].text = _info.Data.Name_S;
            }
        }

        void SetTagSelected(bool _isSelected)
        {
            if (goEnable.Length > 0)
            {
                for (int i = 0; i < goEnable.Length; i++)
                {
                    goEnable[i].SetActive(_isSelected);
                }
            }

            if (goDisable.Length > 0)
            {
                for (int i = 0; i < goDisable.Length; i++)
                {
                    goDisable[i].SetActive(!_isSelected);
                }
            }
        }

        void OnClick()
        {
            if (!IsSelected)
            {
                // Only a click on an unselected tag deselects the others and reloads the board;
                // clicking the selected tag just keeps it selected.
                foreach (StoreTagButton stb in shopTagList)
                {
                    if (stb != this)
                    {
                        stb.IsSelected = false;
                    }
                }

                StoreBoard.instance.SetStoreData(info);
            }

            IsSelected = true;
        }
    }
}
