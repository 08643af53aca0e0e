/*
 * Draws one hero row in the fight list and marks it as dead or fighting. With no player, the marks
 * are set once from the hero's IsMeleeHeroDead. With a player, Update compares this row's index
 * with the player's NowHeroIndex every frame.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MeleePVPFightListItem : BaseListItem
    {
        public CommonHeroIcon heroIcon;
        public GameObject goDied;
        public GameObject goFighting;

        private HeroInfo info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // This is a reference comparison: a recycled row that gets the same hero only
            // refreshes, which redraws it the same way.
            if (info != (HeroInfo)obj)
            {
                info = (HeroInfo)obj;
                SetItemData();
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
            SetItemData();
        }

        public void SetItemData()
        {
            heroIcon.SetData(info);
            if (MeleePVPFightListDialog.instance.NowFightHeroIndex < 0)
            {
                goFighting.SetActive(false);
                goDied.SetActive(info.IsMeleeHeroDead);
            }
        }

        private void Update()
        {
            if (MeleePVPFightListDialog.instance.NowFightHeroIndex < 0)
            {
                return;
            }

            // NowHeroIndex counts from 1. With a value of 3, rows 0 and 1 show dead, row 2 shows
            // fighting, and rows 3 onward show neither.
            if (itemIndex < MeleePVPFightListDialog.instance.NowFightHeroIndex - 1)
            {
                // Each SetActive runs only when the state differs, so objects that are already
                // correct are left alone every frame.
                if (!goDied.activeSelf)
                {
                    goDied.SetActive(true);
                }
                if (goFighting.activeSelf)
                {
                    goFighting.SetActive(false);
                }
            }
            else if (itemIndex == MeleePVPFightListDialog.instance.NowFightHeroIndex - 1)
            {
                if (goDied.activeSelf)
                {
                    goDied.SetActive(false);
                }
                if (!goFighting.activeSelf)
                {
                    goFighting.SetActive(true);
                }
            }
            else
            {
                if (goDied.activeSelf)
                {
                    goDied.SetActive(false);
                }
                if (goFighting.activeSelf)
                {
                    goFighting.SetActive(false);
                }
            }
        }
    }
}
