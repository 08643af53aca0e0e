/*
 * Manages the hero rating button. While any of the hero's rune stones can be equipped it acts as a
 * one-key equip button, and otherwise it acts as the rating upgrade button. SetRedPiont binds a
 * hero, moving the red point subscription from the old hero to the new one and recomputing the
 * prepared stones and label. OnDisable unsubscribes and forgets the hero. OnClick chooses a dialog
 * or tip from the unlock state, the prepared stones and the rating state, and the callbacks carry
 * out the equip or upgrade. Each method defers to its static XLua hotfix delegate when one is set.
 */
using GameClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace UI
{
    [Hotfix]
    public class UpgradRatingButton : MonoBehaviour
    {
        public GameObject redPoint;
        public CommonButton btnThis;
        private HeroInfo info;
        /// <summary>
        /// Static, so every instance shares it. When true, it lets one-key equip proceed before
        /// that function is unlocked, and a successful equip resets it to false.
        /// </summary>
        private static bool isTutorialMode = false;
        /// <summary>
        /// Holds the rune stones whose CanEquip is true and is recomputed by UpdateButtonShow.
        /// OnClick reads it, and it stays null until UpdateButtonShow first runs.
        /// </summary>
        private List<RuneStoneInfo> preparedStones;
        /// <summary>
        /// Index 0 is the tip for missing equipment, and index 1 is the tip for a hero already at
        /// max rating.
        /// </summary>
        private string[] tipText = new string[] { "英雄装备穿戴齐全才可进阶", "英雄已满阶" };
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetRedPiont;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_UpdateButtonShow;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_IsRedPointShow;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate10 __Hotfix0_CanEquipStone;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEquipConfirm;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate64 __Hotfix0_OnUpgradeConfirm;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnEquipResult;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate747 __Hotfix0_OnUpgradeResult;

        public UpgradRatingButton()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public void SetRedPiont(HeroInfo _info)
        {
            if (__Hotfix0_SetRedPiont != null)
            {
                __Hotfix0_SetRedPiont.Invoke(this, _info);
            }
            else
            {
                // Rebinding happens only for a new non-null hero. Passing the same hero or null
                // skips it, but the button is still refreshed if a hero is bound.
                if ((this.info != _info) && (_info != null))
                {
                    if (this.info != null)
                    {
                        // The old hero's handler is removed first so it can no longer toggle this
                        // red point. A fresh delegate removes the earlier one because delegate
                        // equality compares both target and method.
                        this.info.Rating.NotifyMark.OnChange -= new Action<bool>(this.IsRedPointShow);
                    }
                    _info.Rating.NotifyMark.OnChange += new Action<bool>(this.IsRedPointShow);
                    this.info = _info;
                }
                if (this.info != null)
                {
                    this.UpdateButtonShow();
                }
            }
        }

        private void OnDisable()
        {
            if (__Hotfix0_OnDisable != null)
            {
                __Hotfix0_OnDisable.Invoke(this);
            }
            else if (this.info != null)
            {
                this.info.Rating.NotifyMark.OnChange -= new Action<bool>(this.IsRedPointShow);
                // Clearing info makes the next SetRedPiont subscribe again, even for the same
                // hero.
                this.info = null;
            }
        }

        private void UpdateButtonShow()
        {
            if (__Hotfix0_UpdateButtonShow != null)
            {
                __Hotfix0_UpdateButtonShow.Invoke(this);
            }
            else
            {
                // For example, six stones of which two report CanEquip give two prepared stones.
                // The label then becomes the one-key equip text with no letter spacing.
                this.preparedStones = (from stone in this.info.RuneStones
                    where CanEquipStone(stone)
                    select stone).ToList<RuneStoneInfo>();
                if (this.preparedStones.Count > 0)
                {
                    this.btnThis.labButton.text = "一键装备";
                    this.btnThis.labButton.spacingX = 0;
                }
                else
                {
                    this.btnThis.labButton.text = "进阶";
                    this.btnThis.labButton.spacingX = 10;
                }
            }
        }

        public void IsRedPointShow(bool _isShow)
        {
            if (__Hotfix0_IsRedPointShow != null)
            {
                __Hotfix0_IsRedPointShow.Invoke(this, _isShow);
            }
            else
            {
                this.redPoint.SetActive(_isShow);
            }
        }

        private void OnClick()
        {
            if (__Hotfix0_OnClick != null)
            {
                __Hotfix0_OnClick.Invoke(this);
            }
            else
            {
                // A locked hero gets a tip and nothing else.
                if (!UIInfo.ShowHeroInfo.IsUnlocked)
                {
                    DialogRootController.instance.ShowTipDialog("该英雄还未被召唤");
                    return;
                }
                if (this.preparedStones.Count > 0)
                {
                    // The equip confirm appears only if the one-key equip function is unlocked or
                    // tutorial mode is on; otherwise the function's unlock tip is shown.
                    if (Client.Hero.GetOneKeyEquipFunc().Unlocked || isTutorialMode)
                    {
                        DialogRootController.instance.ShowDialog(DialogType.Notice, "是否确认穿戴当前英雄可使用的所有装备？", new Action(this.OnEquipConfirm), null, 2, "确 定", "取 消");
                    }
                    else
                    {
                        UIInfo.ShowFuncTip(Client.Hero.GetOneKeyEquipFunc());
                    }
                }
                else
                {
                    // With no stones to equip, the rating state picks the action: a gold-cost
                    // confirm, the missing-equipment tip, the no-gold tip offering alchemy, or the
                    // max-rating tip.
                    switch (UIInfo.ShowHeroInfo.Rating.GetUpgradeState())
                    {
                        case HeroRatingUpgradeState.CanUpgrade:
                            DialogRootController.instance.ShowDialog(DialogType.Notice, "进阶需要花费" + UIInfo.ShowHeroInfo.Rating.UpgradeRatingGoldCost + "金币，是否确认继续？", new Action(UpgradRatingButton.OnUpgradeConfirm), null, 2, "确 定", "取 消");
                            break;

                        case HeroRatingUpgradeState.NoRuneStone:
                            DialogRootController.instance.ShowTipDialog(this.tipText[0]);
                            break;

                        case HeroRatingUpgradeState.NoGold:
                            UIInfo.ShowNoGoldTip("进阶需要花费" + UIInfo.ShowHeroInfo.Rating.UpgradeRatingGoldCost + "金币。\n当前金币不足，是否使用炼金术？");
                            break;

                        case HeroRatingUpgradeState.MaxRating:
                            DialogRootController.instance.ShowTipDialog(this.tipText[1]);
                            break;
                    }
                }
            }
        }

        private static bool CanEquipStone(RuneStoneInfo stone)
        {
            if (__Hotfix0_CanEquipStone != null)
            {
                return __Hotfix0_CanEquipStone.Invoke(stone);
            }
            return stone.CanEquip;
        }

        private void OnEquipConfirm()
        {
            if (__Hotfix0_OnEquipConfirm != null)
            {
                __Hotfix0_OnEquipConfirm.Invoke(this);
            }
            else
            {
                DialogRootController.instance.CloseDialog();
                // Equips through the bound hero. The result callback runs on this instance, so it
                // can still read preparedStones.
                this.info.OnekeyEquipRuneStone(new Action<bool>(this.OnEquipResult));
            }
        }

        private static void OnUpgradeConfirm()
        {
            if (__Hotfix0_OnUpgradeConfirm != null)
            {
                __Hotfix0_OnUpgradeConfirm.Invoke();
            }
            else
            {
                DialogRootController.instance.CloseDialog();
                // This is a static path: the result handler receives the old and new rating states
                // plus an item, and keeps no reference to the button.
                UIInfo.ShowHeroInfo.Rating.UpgradeRating(new Action<bool, HeroRatingState, HeroRatingState, ItemInfo>(UpgradRatingButton.OnUpgradeResult));
            }
        }

        private void OnEquipResult(bool ret)
        {
            if (__Hotfix0_OnEquipResult != null)
            {
                __Hotfix0_OnEquipResult.Invoke(this, ret);
            }
            else if (ret)
            {
                // The stone list from before the equip drives the effect. UpdateButtonShow then
                // recomputes the list after the board data is refreshed.
                CharacterBoard.instance.ShowEquipmentEffect(this.preparedStones);
                CharacterBoard.instance.DataUpdate();
                this.UpdateButtonShow();
                isTutorialMode = false;
            }
        }

        private static void OnUpgradeResult(bool ret, HeroRatingState oldState, HeroRatingState newState, ItemInfo retMat)
        {
            if (__Hotfix0_OnUpgradeResult != null)
            {
                __Hotfix0_OnUpgradeResult.Invoke(ret, oldState, newState, retMat);
            }
            else if (ret)
            {
                // The states and the item are stored on UIInfo before ShowHeroRatingUpEffect runs;
                // a false result stores nothing.
                UIInfo.ShowHeroOldRating = oldState;
                UIInfo.ShowHeroNewRating = newState;
                UIInfo.RetEnchantItemInfo = retMat;
                CharacterBoard.instance.ShowHeroRatingUpEffect(true);
            }
        }
    }
}
