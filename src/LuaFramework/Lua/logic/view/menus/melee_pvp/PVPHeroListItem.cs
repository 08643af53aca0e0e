/*
 * A list entry for one hero in the PVP lineup picker. It shows the hero icon and a dead marker,
 * adds the hero to PVPTeamBoard on click, and checks every frame whether the hero is in the
 * board's right list.
 */
using GameClient;
using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// PVP上阵英雄列表条目
    /// </summary>
    public class PVPHeroListItem : BaseListItem
    {
        #region CONSTRUCT_FUN_TYPE
        public CommonHeroIcon heroIcon;
        public UnityEngine.GameObject goSelected;
        public UnityEngine.GameObject goDead;
        private HeroInfo info;
        #endregion

        #region PUBLIC_METHOD
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            // Compares by reference. A different HeroInfo is rebound and redrawn, while the same
            // object is only refreshed; both paths reach SetHeroItemData.
            if ((object)info != obj)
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

        public override void RefreshData()
        {
            base.RefreshData();
            SetHeroItemData();
        }

        #endregion

        #region PRIVATE_METHOD
        void OnClick()
        {
            // Heroes already in the lineup are ignored, and dead heroes get a tip, so AddHero
            // receives only living, unselected heroes.
            if (PVPTeamBoard.instance.rightList.Contains(info))
            {
                return;
            }

            if (info.IsMeleeHeroDead)
            {
                DialogRootController.instance.ShowTipDialog("该英雄已阵亡，无法出战");
                return;
            }
            PVPTeamBoard.instance.AddHero(info);
        }

        private void SetHeroItemData()
        {
            if (info == null)
            {
                return;
            }

            gameObject.name = info.Data.ID.ToString();

            heroIcon.SetData(info);

            goDead.SetActive(info.IsMeleeHeroDead);
        }

        private void Update()
        {
            bool isSelect = PVPTeamBoard.instance.rightList.Contains(info);
            if (goSelected.activeSelf != isSelect)
            {
                goSelected.SetActive(isSelect);
            }
        }
        #endregion
    }
}
