/*
 * A recycled list cell for one hero in the selection list; clicking it passes the hero to the
 * enchant hero action and closes the dialog.
 */
using UnityEngine;

namespace UI
{
    public class EnchantHeroItem : BaseListItem
    {
        public CommonHeroIcon heroIcon;

        private GameClient.HeroInfo info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // A new hero object redraws the icon; the same object goes through RefreshData, which
            // redraws it as well.
            if (info != (GameClient.HeroInfo)obj)
            {
                info = (GameClient.HeroInfo)obj;
                SetIconData(info);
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
            SetIconData(info);
        }

        private void SetIconData(GameClient.HeroInfo _info)
        {
            // A null hero leaves the previous icon on screen.
            if (_info == null)
                return;
            info = _info;
            heroIcon.SetData(info);
        }

        public void OnClick()
        {
            UIInfo.ShowEnchantHeroAction(info);
            DialogRootController.instance.CloseDialog();
        }
    }
}
