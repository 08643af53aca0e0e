/*
 * Shows one list row for an intensify material with its used and total amounts. A click or a hold
 * on the row calls Add, and the attached cut button calls Remove. After each change the row's
 * label, ComboSKillItemList, and ComboSkillBoard are refreshed, with the board using the list's
 * NowInfo.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace UI
{
    public class ComboSkillListItem : BaseListItem
    {
        public CommonItemIcon itemIcon;
        public ComboSkillItemCutButton cutButton;
        public UILabel labAmout;
        CIntensifierMat info;
        float speed = 15f;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // The comparison is by reference, and the same object only gets refreshed, which
            // reruns SetIconData.
            if (info != (CIntensifierMat) obj)
            {
                info = (CIntensifierMat) obj;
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

        void SetIconData(CIntensifierMat _info)
        {
            // With no material bound, the row is left unchanged.
            if (_info == null)
            {
                return;
            }
            info = _info;
            itemIcon.SetItemIconData(info.Data);
            UpdateData();
            // The lambda reads the info field when it runs, so it always acts on the row's current
            // material.
            cutButton.cutAction = () =>
                {
                    info.Remove();
                    UpdateData();
                    ComboSkillBoard.instance.SetSkillInfo(ComboSKillItemList.instance.Data.NowInfo);
                };
        }

        public void UpdateData()
        {
            // With 2 used out of 5 the label shows "2/5"; with none used it shows just "5".
            labAmout.text = (info.UsedAmount > 0 ? info.UsedAmount + "/" : "") + info.TotalAmount;
            // The cut button is shown only when there is something to remove.
            cutButton.gameObject.SetActive(info.UsedAmount > 0);
            ComboSKillItemList.instance.UpdateData(false);
        }

        void OnClick()
        {
            AddButton();
        }

        /// <summary>
        /// Uses the same hold timing as ComboSkillItemCutButton: 0.5 s, then 0.5 s more, then 15
        /// calls per second until release.
        /// </summary>
        void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                Invoke("AddPressButton", 0.5f);
            }
            else
            {
                CancelInvoke();
            }
        }

        void AddPressButton()
        {
            InvokeRepeating("AddButton", 0.5f, 1 / speed);
        }

        void AddButton()
        {
            // Every result goes to CheckEnchatState along with the next level's data, but the row
            // and board refresh only on OK.
            var ret = info.Add();
            ComboSkillCallBackMsg.CheckEnchatState(ret, ComboSKillItemList.instance.Data.NowInfo.Level.NextLevelData);
            if (ret == ComboSkillIntensifyState.OK)
            {
                UpdateData();
                ComboSkillBoard.instance.SetSkillInfo(ComboSKillItemList.instance.Data.NowInfo);
            }
        }
    }
}
