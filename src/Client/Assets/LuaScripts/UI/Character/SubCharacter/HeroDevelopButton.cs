/*
 * Drives the hero evolve button and its red dot. SetRedPiont binds the button to a hero's rank
 * notify mark, and that mark's change event toggles the dot. OnEnable and OnDisable re-attach and
 * detach that handler. A click checks the shown hero's rank upgrade state and either asks for
 * confirmation before upgrading or shows a tip explaining why it can't evolve.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
    public class HeroDevelopButton : MonoBehaviour
    {
        public GameObject redPoint;
        /// <summary>
        /// The hero whose notify mark is subscribed; it stays null until SetRedPiont gets a
        /// non-null hero.
        /// </summary>
        private HeroInfo info = null;
        private void OnEnable()
        {
            if (info != null)
            {
                // The handler is removed before it is added, so repeated enables never register it
                // twice.
                info.Rank.NotifyMark.OnChange -= IsRedPointShow;
                info.Rank.NotifyMark.OnChange += IsRedPointShow;
            }
        }
        private void OnDisable()
        {
            if (info != null)
            {
                info.Rank.NotifyMark.OnChange -= IsRedPointShow;
            }
        }
        public void SetRedPiont(HeroInfo _info)
        {
            // A null hero or the same hero leaves the current subscription unchanged. Otherwise
            // the old hero's handler is detached before the new one is attached, so only one hero
            // drives the dot.
            if (info != _info && _info != null)
            {
                if (info != null)
                {
                    info.Rank.NotifyMark.OnChange -= IsRedPointShow;
                }
                _info.Rank.NotifyMark.OnChange += IsRedPointShow;

                info = _info;
            }
        }

        public void IsRedPointShow(bool _isShow)
        {
            if (redPoint != null)
            {
                redPoint.SetActive(_isShow);
            }
            // When the dot turns on, the current menu type is re-sent as UI_EnterMenu.
            if(_isShow)
            {
                Client.EventMgr.SendEvent(EventEnum.UI_EnterMenu, MainNGUIController.Instance.CurrentMenuType);
            }
        }

        private void OnClick()
        {
            if (!UIInfo.ShowHeroInfo.IsUnlocked)
            {
                DialogRootController.instance.ShowTipDialog("该英雄还未被召唤");
                return;
            }
            switch (UIInfo.ShowHeroInfo.Rank.GetUpgradeState())
            {
                // NoGold shares the confirmation dialog with CanUpgrade. The gold check happens
                // only after the player confirms.
                case HeroRankUpgradeState.NoGold:
                case HeroRankUpgradeState.CanUpgrade:
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "进化需要花费" + UIInfo.ShowHeroInfo.Rank.UpgradeGoldCost + "金币，是否确认继续？",
                        () => 
                        {
                            DialogRootController.instance.CloseDialog();
                            // The state is read again inside the callback, so it reflects any
                            // change made while the dialog was open.
                            if (UIInfo.ShowHeroInfo.Rank.GetUpgradeState() == HeroRankUpgradeState.NoGold)
                            {
                                UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                            }
                            else
                            {
                                UIInfo.ShowHeroInfo.Rank.UpgradeRank((ret, oldState, newState) =>
                                {
                                    // The board refresh and the rank-up dialog happen only when
                                    // the server callback reports success. The old and new rank
                                    // states are stored in UIInfo for that dialog.
                                    if (ret)
                                    {
                                        CharacterBoard.instance.DataUpdate();
                                        UIInfo.ShowHeroOldRank = oldState;
                                        UIInfo.ShowHeroNewRank = newState;
                                        DialogRootController.instance.ShowDialog(DialogType.RankUp);
                                    }
                                });
                            }
                        }, null, 2, "确 定", "取 消");
                    break;
                case HeroRankUpgradeState.SoulStoneNotFull:
                    DialogRootController.instance.ShowTipDialog("灵魂石未注入满，无法进化");
                    break;
                case HeroRankUpgradeState.MaxRank:
                    DialogRootController.instance.ShowTipDialog("已进化至最高星级，无法进化");
                    break;
                case HeroRankUpgradeState.RatingLimit:
                    DialogRootController.instance.ShowTipDialog("提升品阶后可继续进化");
                    break;
            }

        }


    }
}
