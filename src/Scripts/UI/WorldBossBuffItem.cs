/*
 * List row for one world boss buff in a scrolling list. The row receives its data as an object and
 * casts it to BossBuff. It shows the icon, price, name, description and owned amount. Its buy
 * button opens the same purchase dialog as WorldBossBuffIcon.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class WorldBossBuffItem : BaseListItem
    {
        public UISprite sprIcon;
        public UILabel labPrice;
        public UILabel labName;
        public UILabel labInfo;
        public UILabel labAmount;
        private BossBuff info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // The explicit cast throws if obj is not a BossBuff. Both branches redraw, so the row
            // refreshes whether or not the buff changed.
            if (this.info != ((BossBuff) obj))
            {
                this.info = (BossBuff) obj;
                this.SetItemData();
            }
            else
            {
                this.SetItemData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            this.SetItemData();
        }

        private void SetItemData()
        {
            this.sprIcon.atlas = UIData.GetUIAtlas(this.info.Icon.Content.AtlasName);
            this.sprIcon.spriteName = this.info.Icon.Content.SpriteName;
            this.labPrice.text = this.info.CurrencyAmount.ToString();
            this.labName.text = this.info.Name;
            this.labInfo.text = this.info.Description;
            // Shows NowAmount as stored, without the extra one that WorldBossBuffIcon adds for an
            // active buff.
            this.labAmount.text = "(拥有" + this.info.NowAmount + "个)";
        }

        public void BuyButton()
        {
            UIInfo.ShowWorldBossBuff = this.info;
            DialogRootController.instance.ShowDialog(DialogType.WorldBossBuyBuff, false);
        }
    }
}
