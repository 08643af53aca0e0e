/*
 * Shows a reward list in a fixed row of icons: icon i shows item i with its amount, cast to int.
 * An icon is hidden when that amount is not positive or when the list is shorter than the row, and
 * items beyond the last icon are not shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class ArenaRewardItem : MonoBehaviour
    {
        public CommonItemIcon[] icons;

        public void SetItemData(List<ItemInfo> _list)
        {
            for (int i = 0; i < icons.Length; i++)
            {
                if (i < _list.Count)
                {
                    icons[i].gameObject.SetActive((int)_list[i].Amount > 0);
                    icons[i].SetItemIconData(_list[i].Data, (int)_list[i].Amount);
                }
                else
                {
                    icons[i].gameObject.SetActive(false);
                }
            }

        }
    }
}
