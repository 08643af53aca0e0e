/*
 * List cell for one hero in the team board's panels. It draws the hero icon, adds the hero to the
 * board's team on click unless it is already there, and shows its selected marker on every frame
 * the hero is in the board's rightList.
 */
using System;
using UnityEngine;
using GameClient;

namespace UI
{
    public class WorldHeroListItem : BaseListItem
    {
        public CommonHeroIcon heroIcon;
        public GameObject goSelected;
        public GameObject goDead;
        private HeroInfo info;


        /// <summary>
        /// 设置英雄数据
        /// </summary>
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            // The same object means the cell is reused and only refreshes; a new object is stored
            // before drawing. A non-HeroInfo object makes the cast throw.
            if (info != (HeroInfo)obj)
            {
                info = (HeroInfo)obj;
                SetHeroItemData();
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

        /// <summary>
        /// 更新数据
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();

            // Both branches of OnSetItemData end here and redraw the icon.
            SetHeroItemData();
        }


        /// <summary>
        /// 点击事件
        /// </summary>
        void OnClick()
        {
            if (WorldBossTeamBoard.instance.rightList.Contains(info)) { return; }
            else
            {
                WorldBossTeamBoard.instance.AddHero(info);
            }
        }

        void SetHeroItemData()
        {
            if (info == null)
            {
                return;
            }

            heroIcon.SetData(info);
        }

        void Update()
        {
            // SetActive runs only when the marker differs from membership, so frames with no
            // change do nothing.
            if (goSelected.activeSelf != WorldBossTeamBoard.instance.rightList.Contains(info))
            {
                goSelected.SetActive(WorldBossTeamBoard.instance.rightList.Contains(info));
            }
        }
    }
}
