/*
 * List cell for one hero in a team list. When the list hands it a different HeroInfo, the cell
 * caches it and redraws its icon; the same object goes through RefreshData instead. Clicking
 * removes the hero from any team board instance that exists. A hero whose ID matches
 * UIInfo.MultiTeamNewHeroID plays an alpha tween as a highlight.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class PVPTeamListItem : BaseListItem
    {
        public CommonHeroIcon heroIcon;
        public TweenAlpha tweAlpha;
        GameClient.HeroInfo info;
        

        public override void OnSetItemData(int index,object obj)
        {
            base.OnSetItemData(index, obj);

            // This is a reference comparison, and both branches end up redrawing the icon.
            if (info != (GameClient.HeroInfo)obj)
            {
                info = (GameClient.HeroInfo)obj;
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

        void OnClick()
        {
            if (PVPTeamBoard.instance != null)
            {
                PVPTeamBoard.instance.RemoveHero(info);
            }

            // The two checks are independent, so if both boards exist the hero is removed from
            // each.
            if (WorldBossTeamBoard.instance != null)
            {
                WorldBossTeamBoard.instance.RemoveHero(info);
            }


        }

        void SetHeroItemData()
        {
            if (info == null)
                return;

            heroIcon.SetData(info);

            if (info.Data.ID == UIInfo.MultiTeamNewHeroID)
            {
                ShowLight();
            }

        }

        public void ShowLight()
        {
            // Resetting first makes the tween restart from its start on every call.
            tweAlpha.ResetToBeginning();
            tweAlpha.PlayForward();
        }

        

    }
}
