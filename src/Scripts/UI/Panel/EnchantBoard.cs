/*
 * Coordinates the enchant panel. A chosen hero fills the equipment buttons from its RuneStones,
 * and a chosen rune stone updates the info text, the button highlights and the material list. The
 * selection lives in heroInfo and equipmentIndex. OnEnable restores it from UIInfo, and OnDisable
 * clears both the local and the UIInfo copies. Other scripts reach the live board through the
 * static instance set in Awake.
 */
using GameClient;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class EnchantBoard : MonoBehaviour
    {
        public static EnchantBoard instance;

        //显示强化的英雄
        public EnchantHeroIcon heroIcon;
        //英雄属性界面
        public EnchantInfoText infoText;
        //强化进度条
        public EnchantExpBar expBar;
        //强化材料界面
        public EnchantItemList itemList;
        //控制点击的是哪个装备
        public EnchantEquitpmentButton[] itemButtons;

        //点击英雄界面的提示
        public UILabel labTip;
        public UILabel labCost;
        //控制装备显示
        public GameObject goEquipment;

        private HeroInfo heroInfo;

        /// <summary>
        /// Index of the selected rune stone, or -1 when none is selected. UpdateData and
        /// ShowEnchantEffect use it directly as an index into itemButtons.
        /// </summary>
        private int equipmentIndex = -1;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            if (UIInfo.ShowEnchantHeroInfo != null)
            {
                SetHero(UIInfo.ShowEnchantHeroInfo);
                SetEqiupment(UIInfo.ShowEnchantEquipmentInfo);
            }
            else
            {
                SetHero(null);
                SetEqiupment(null);
            }
        }

        void OnDisable()
        {
            heroInfo = null;
            equipmentIndex = -1;

            UIInfo.ShowEnchantHeroInfo = null;
            UIInfo.ShowEnchantEquipmentInfo = null;
        }

        public void UpdateData()
        {
            // Passes isUpdate so the selected stone is redrawn from its button's refreshed info
            // even though its index has not changed.
            SetEqiupmentList(heroInfo != null ? heroInfo.RuneStones : null);
            SetEqiupment(equipmentIndex >= 0 ? itemButtons[equipmentIndex].info : null, true);
        }

        #region 设置按钮事件
        /// <summary>
        /// 选择强化的英雄
        /// </summary>
        public void ChooseHeroButton()
        {
            // Stored for the hero dialog to call with the picked hero. Picking a hero also clears
            // the stone selection.
            UIInfo.ShowEnchantHeroAction = (ret) =>
            {
                SetHero(ret);
                SetEqiupment(null);
            };
            DialogRootController.instance.ShowDialog(DialogType.EnchantHero, false);
        }
        #endregion

        public void SetHero(HeroInfo _info)
        {
            heroInfo = _info;
            heroIcon.SetHeroInfo(_info);
            if (_info != null)
            {
                SetEqiupmentList(heroInfo.RuneStones);
            }
            else
            {
                SetEqiupmentList(null);
            }
        }

        public void SetEqiupmentList(List<RuneStoneInfo> _list)
        {
            if (_list != null)
            {
                // Buttons past the end of the list get null, and stones past the button count are
                // not shown. With 3 stones and 6 buttons, buttons 3 to 5 receive null.
                for (int i = 0; i < itemButtons.Length; i++)
                {
                    if (i < _list.Count)
                    {
                        itemButtons[i].SetItemData(_list[i]);
                    }
                    else
                    {
                        itemButtons[i].SetItemData(null);
                    }
                }

                goEquipment.SetActive(true);
            }
            else
            {
                goEquipment.SetActive(false);
            }
        }

        public void SetEqiupment(RuneStoneInfo _info, bool isUpdate = false)
        {
            // A stone whose Index equals equipmentIndex is skipped unless isUpdate is set. A null
            // stone always passes and clears the selection.
            if (_info == null || (_info != null && equipmentIndex != _info.Index) || isUpdate)
            {
                infoText.SetTextData(_info);
                for (int i = 0; i < itemButtons.Length; i++)
                {
                    itemButtons[i].SetSelected(_info);
                }

                if (_info != null)
                {
                    //选择的位置
                    equipmentIndex = _info.Index;
                    // The material list is filled from the selected stone's GetIntensifier result.
                    itemList.SetData(_info.GetIntensifier());
                }
                else
                {
                    equipmentIndex = -1;
                    itemList.SetData(null);
                }
            }
        }

        public void ShowEnchantEffect()
        {
            itemButtons[equipmentIndex].ShowEffect();
        }
    }
}
