/*
 * Runs the material panel for the selected stone's intensifier: the material list, the tip or gold
 * cost, and the experience bar. SetData must run before the other methods, because they all read
 * data. Material cells call UpdateData after each change, which makes the bar animate toward the
 * new state; passing isNew snaps the bar instead. EnchantButton sends the enhancement and, on
 * success, has the board show its effect and refresh.
 */
using GameClient;
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class EnchantItemList : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; board slots and material cells reach the panel through it.
        /// </summary>
        public static EnchantItemList instance;

        /// <summary>
        /// 灵装List
        /// </summary>
        public AdvenceListContent scrollContent;

        /// <summary>
        /// 经验条
        /// </summary>
        public EnchantExpBar expBar;
        /// <summary>
        /// 选择灵装
        /// </summary>
        public UILabel labChooseItem;
        /// <summary>
        /// 强化已达最大值
        /// </summary>
        public UILabel labEnchantHighest;
        /// <summary>
        /// 提示
        /// </summary>
        public UILabel labTip;
        /// <summary>
        /// 金币数量
        /// </summary>
        public UILabel labGold;

        /// <summary>
        /// 显示节点
        /// </summary>
        public GameObject goPos;
        /// <summary>
        /// 底板
        /// </summary>
        public GameObject goBK;

        private RuneStoneIntensifier data;
        public RuneStoneIntensifier Data
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// True while the material list is filled; SetData uses it to keep an open list open when
        /// the stone changes, and OnDisable resets it.
        /// </summary>
        private bool isShowItem;

        void Awake()
        {
            instance = this;
        }

        void OnDisable()
        {
            isShowItem = false;
            scrollContent.ClearData();
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public void UpdateData(bool isNew = false)
        {
            // Once any material is chosen, the gold cost replaces the tip; with none chosen, the
            // tip text comes from the current intensify state.
            if (data.UsedMatCount > 0)
            {
                labTip.alpha = 0;
                labGold.alpha = 1;
                labGold.text = data.TotalGold.ToString();
            }
            else
            {
                labTip.alpha = 1;
                labGold.alpha = 0;
                labTip.text = EnchantCallBackMsg.CheckEnchatStateStr(data.GetIntensifyState());
            }
            // isNew snaps the bar to the stone's current level; otherwise the bar animates when
            // the stone is the same.
            if (isNew)
            {
                expBar.ShowInitExp(data.NowInfo.Level);
            }
            else
            {
                expBar.SetData(data.NowInfo);
            }
        }

        public void SetData(RuneStoneIntensifier _data)
        {
            data = _data;
            if (data != null)
            {
                // A stone at max level shows the max label and empties the list. Any other state
                // keeps the list open if it already was, or otherwise prompts for a choice.
                switch (data.GetInitState())
                {
                    case RuneStoneIntensifyState.AlreadyMaxLevel:
                        labChooseItem.gameObject.SetActive(false);
                        labEnchantHighest.gameObject.SetActive(true);
                        SetItemListData(null);
                        break;
                    default:
                        if (!isShowItem)
                        {
                            labChooseItem.gameObject.SetActive(true);
                            labEnchantHighest.gameObject.SetActive(false);
                        }
                        else
                        {
                            labChooseItem.gameObject.SetActive(false);
                            SetItemListData(data.MatList);
                        }
                        break;
                }
                // Called with true so the bar starts from the new stone's current experience.
                UpdateData(true);
                goPos.SetActive(true);
                goBK.SetActive(false);
            }
            else
            {
                // With no intensifier, the content is hidden and the background is shown.
                goPos.SetActive(false);
                goBK.SetActive(true);
            }
        }

        public void ItemListButton()
        {
            // Opening the list is ignored for a stone at max level.
            switch (data.GetInitState())
            {
                case RuneStoneIntensifyState.AlreadyMaxLevel:
                    break;
                default:
                    labChooseItem.gameObject.SetActive(false);
                    SetItemListData(data.MatList);
                    break;
            }
        }

        public void SetItemListData(List<IntensifierMat> _list)
        {
            // Null empties the list and marks it closed.
            if (_list == null)
            {
                scrollContent.ClearData();
                isShowItem = false;
                return;
            }
            isShowItem = true;
            List<object> itemList = new List<object>();
            // Null materials are skipped.
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i] != null)
                    itemList.Add(_list[i]);
            }
            scrollContent.setData(itemList);
        }

        /// <summary>
        /// 强化按钮
        /// </summary>
        public void EnchantButton()
        {
            if (data.GetIntensifyState() == RuneStoneIntensifyState.OK)
            {
                // Success is reported through the callback; a false result does nothing here.
                data.Intensify((bool ret) =>
                {
                    if (ret)
                    {
                        DialogRootController.instance.ShowTipDialog("装备强化成功！");
                        EnchantBoard.instance.ShowEnchantEffect();
                        EnchantBoard.instance.UpdateData();
                    }
                });
            }
            else
            {
                EnchantCallBackMsg.CheckEnchatState(data.GetIntensifyState());
            }
        }
    }
}
