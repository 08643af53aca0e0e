/*
 * Shows a world boss buff's icon and count. The icon stays in sync by subscribing to the buff's
 * OnAmountChange event. SetData drops any previous subscription before attaching to the new buff,
 * and OnDisable removes it, so updates stop until SetData is called again. BuyButton hands the
 * buff to the purchase dialog.
 */
namespace UI
{
    using GameClient;
    using System;
    using UnityEngine;

    public class WorldBossBuffIcon : MonoBehaviour
    {
        public UISprite sprIcon;
        public UISprite sprLight;
        public UILabel labAmount;
        public BossBuff buff;

        private void OnDisable()
        {
            if (this.buff != null)
            {
                // Removing a newly created delegate works because delegates compare equal when
                // they share the same target and method.
                this.buff.OnAmountChange -= new System.Action(this.OnAmountChange);
            }
        }

        public void SetData(BossBuff _buff)
        {
            // Unsubscribing from the old buff first keeps the icon from reacting to two buffs at
            // once.
            if (this.buff != null)
            {
                this.buff.OnAmountChange -= new System.Action(this.OnAmountChange);
            }
            this.buff = _buff;
            this.sprIcon.atlas = UIData.GetUIAtlas(this.buff.Icon.Content.AtlasName);
            this.sprIcon.spriteName = this.buff.Icon.Content.SpriteName;
            this.buff.OnAmountChange += new System.Action(this.OnAmountChange);
            // Draws the current amount at once instead of waiting for the first event.
            this.OnAmountChange();
        }

        private void OnAmountChange()
        {
            int nowAmount = this.buff.NowAmount;
            // An active buff counts one extra. For example, NowAmount 0 while active shows 1 and
            // stays lit, while 0 inactive shows 0 and grays the icon and light.
            nowAmount = this.buff.IsActive ? (nowAmount + 1) : nowAmount;
            this.labAmount.text = nowAmount.ToString();
            if (nowAmount <= 0)
            {
                this.sprIcon.color = UIData.Gray;
                this.sprLight.color = UIData.Gray;
            }
            else
            {
                this.sprIcon.color = Color.white;
                this.sprLight.color = new Color32(0xff, 0xff, 0xac, 0x9b);
            }
        }

        public void BuyButton()
        {
            // The buff is put in UIInfo.ShowWorldBossBuff before the WorldBossBuyBuff dialog is
            // opened.
            UIInfo.ShowWorldBossBuff = this.buff;
            DialogRootController.instance.ShowDialog(DialogType.WorldBossBuyBuff, false);
        }
    }
}
