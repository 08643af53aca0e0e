/*
 * Shows the owned amount of one currency with its icon, updating through the item's OnAmountChange
 * event. addDel records whether the handler is attached, so enable, disable and SetData attach it
 * at most once. Start resets the shown value to -1, so the first number appears without the scale
 * pulse, and later changes replay the tween.
 */
using UnityEngine;
using GameClient;
using Game;
using XLua;

namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class StoreTopCoin : MonoBehaviour
    {
        public UISprite sprIcon;
        public UILabel labCoin;
        public TweenScale scaCoin;

        /// <summary>
        /// Last amount written to the label; -1 after InitValue marks that nothing has been shown
        /// yet.
        /// </summary>
        int _coinValue = 0;

        ItemData data = null;

        bool addDel = false;

        #region Unity function

        void Start()
        {
            InitValue();
            UpdateData();
        }

        void OnEnable()
        {
            if (data != null && !addDel)
            {
                data.OnAmountChange += UpdateData;
                addDel = true;
            }
        }

        void OnDisable()
        {
            if (data != null && addDel)
            {
                data.OnAmountChange -= UpdateData;
                addDel = false;
            }
        }

        #endregion

        void UpdateData()
        {
            if (data != null)
            {
                UpdateCoin(data.NowAmount);
            }
        }

        public void SetData(ItemData coin)
        {
            // Passing the same item skips rebinding and only refreshes the label.
            if (data != coin)
            {
                // 移除对象时取消事件的绑定
                if (data != null && addDel)
                {
                    data.OnAmountChange -= UpdateData;
                    addDel = false;
                }

                data = coin;

                // 绑定数据刷新事件
                sprIcon.spriteName = UIData.GetIconName(data.ItemType);
                data.OnAmountChange += UpdateData;
                addDel = true;
            }

            UpdateData();
        }

        void InitValue()
        {
            _coinValue = -1;
            scaCoin.ResetToBeginning();
        }

        void UpdateCoin(int value)
        {
            if (value != _coinValue)
            {
                // Uses group separators, so 12345 shows as 12,345 where the culture groups digits
                // with commas.
                labCoin.text = value.ToString("#,0");
                if (_coinValue != -1)
                {
                    scaCoin.ResetToBeginning();
                    scaCoin.PlayForward();
                }
                _coinValue = value;
            }
        }
    }
}
