/*
 * Handles an exp potion button on the hero level-up screen. A click uses one potion. Holding for
 * 0.5 s starts continuous use, where Update raises the rate from 2 toward 25 potions per second
 * with SmoothDamp and uses one potion each time the accumulated count passes 1. Each use refreshes
 * CharacterBoard, CharacterLvUpDialog, and the button's own stock display.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class ExpPotionButton : MonoBehaviour
    {
        public UISprite sprIcon;
        public UISprite sprFrame;
        public UILabel labAmount;
        public UILabel labAddExp;
        public TweenAlpha addExpLight;

        private ItemData data;
        /// <summary>
        /// Potions per second during continuous use, with its starting value and the value
        /// SmoothDamp approaches.
        /// </summary>
        private float useSpeed = 2, minSpeed = 2, maxSpeed = 25;
        /// <summary>
        /// useTime accumulates fractional uses, addSpeed is the SmoothDamp velocity, and addTime is
        /// the smoothing time.
        /// </summary>
        private float useTime, addSpeed, addTime = 1;
        private bool isPress;

        public void SetData(ItemData _data)
        {
            data = _data;
            sprIcon.atlas = UIData.GetUIAtlas(data.Icon.Content.AtlasName);
            sprIcon.spriteName = data.Icon.Content.SpriteName;
            labAddExp.text = "+" + ((int) data.ItemParam.Value).ToString();
            SetAmount();
        }

        void SetAmount()
        {
            // With none left, the icon turns grey, the "0" frame is used, and the amount label is
            // hidden.
            if (data.NowAmount == 0)
            {
                sprIcon.color = UIData.Gray;
                sprFrame.spriteName = UIData.RuneStoneFrameName + "0";
                if (labAmount.gameObject.activeSelf)
                {
                    labAmount.gameObject.SetActive(false);
                }
            }
            else
            {
                sprIcon.color = Color.white;
                sprFrame.spriteName = UIData.RuneStoneFrameName + data.Rating;
                if (!labAmount.gameObject.activeSelf)
                {
                    labAmount.gameObject.SetActive(true);
                }
                labAmount.text = data.NowAmount.ToString();
            }
        }

        void OnClick()
        {
            // A click uses a potion only while continuous use is not active.
            if(!isPress)
            {
                UseItem();
            }
        }
        void OnPress(bool isButtonDown)
        {
            if (isButtonDown)//mousedown
            {
                //使用药水
                Invoke("MulUseItem", 0.5f);
            }
            else//mouseup
            {
                isPress = false;
                CancelInvoke();
            }
        }

        void MulUseItem()
        {
            // Restarts the ramp from the minimum rate, with no potion used until the counter
            // passes 1.
            isPress = true;
            useTime = 0;
            useSpeed = minSpeed;
        }

        void UseItem()
        {
            // Stops with a tip if the potion is not owned or has run out.
            if (data.MyInfo == null || data.NowAmount <= 0)
            {
                DialogRootController.instance.ShowTipDialog(data.Name + "已用完");
                return;
            }
            if (UIInfo.ShowHeroInfo.Level.IsMaxExp)
            {
                DialogRootController.instance.ShowTipDialog("英雄等级已满");
                return;
            }
            // The dialog refreshes again in the callback on success, but the boards below are
            // refreshed right away without waiting for it.
            data.MyInfo.Use(1, new object[]{UIInfo.ShowHeroInfo}, (ret) =>
                {
                    if (ret && CharacterLvUpDialog.instance != null)
                    {
                        CharacterLvUpDialog.instance.RefreshData();
                    }
                });
            if (CharacterBoard.instance != null)
            {
                CharacterBoard.instance.DataUpdate();
            }
            if (CharacterLvUpDialog.instance != null)
            {
                CharacterLvUpDialog.instance.RefreshData();
            }
            addExpLight.ResetToBeginning();
            addExpLight.PlayForward();
            SetAmount();
        }

        void Update()
        {
            if (isPress)
            {
                useSpeed = Mathf.SmoothDamp(useSpeed, maxSpeed, ref addSpeed, addTime);
                useTime += useSpeed * Time.deltaTime;
                // At a rate of 10 and a deltaTime of 0.02, the counter rises 0.2 per frame, so one
                // potion is used every 5 frames. Subtracting 1 keeps the remainder, and at most
                // one potion is used per frame.
                if (useTime > 1)
                {
                    useTime -= 1;
                    UseItem();
                }
            }
        }
    }
}
