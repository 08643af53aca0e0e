/*
 * Shows the player's non-material artifacts in a list, and the details of one selected artifact:
 * name, level, experience bar, rating, picture, story, attributes, skill and talent slots. It also
 * offers buttons to activate, forge or break through, reroll talents and open related dialogs.
 * Enabling the board rebuilds the list and reselects through UpdateInfo, which falls back to the
 * active artifact or the first non-material one when nothing is selected. The selection lives in
 * currentArtifact and is mirrored in the static NowArtifact. Talent items flagged IsLock supply
 * the lock count and the slot indices sent with a reroll.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using GameClient;

namespace UI
{
    public class ArtifactBoard : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake and cleared in OnDestroy, so it is non-null only while a board exists.
        /// </summary>
        public static ArtifactBoard instance = null;

        /// <summary>
        /// Static copy of the selection, set together with currentArtifact in UpdateInfo; unlike
        /// instance, it is not cleared on destroy.
        /// </summary>
        public static ArtifactInfo NowArtifact = null;

        public UILabel txtLife;
        public UILabel txtPAttack;
        public UILabel txtMAttack;
        public UILabel txtPArmor;
        public UILabel txtMArmor;
        public UILabel txtArtifactName;
        public UILabel txtBattlePoint;
        public UILabel txtLevel; 
        public UILabel txtNowExp;
        public UILabel txtTaltentLockNum;
        public UILabel txtStory;

        public UIProgressBar sliNowExp;

        public UISprite imgArtifactRating;
        public UITexture rawArtifactPicture;

        public CommonButton btnIntensifier;
        public GameObject goActiveTag;

        public AdvenceListContent contentMyArtifacts;
        public ArtifactSkillItem skillItem;
        public List<ArtifactTalentItem> talentItems;

        /// <summary>
        /// Null until the first UpdateInfo. SetData passes it back in, so re-enabling the board
        /// keeps the previous selection.
        /// </summary>
        private ArtifactInfo currentArtifact;
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public ArtifactBoard()
        {
            if (ArtifactBoard._c__Hotfix0_ctor != null)
            {
                ArtifactBoard._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Awake;
        void Awake()
        {
            if (__Hotfix0_Awake != null)
            {
                __Hotfix0_Awake.Invoke(this);
                return;
            }
            instance = this;
        }
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable.Invoke(this);
                return;
            }
            // Every enable redraws the whole board, so changes made while it was hidden show up.
            SetData();
        }
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        void OnDisable()
        {
            if (__Hotfix0_OnDisable != null)
            {
                __Hotfix0_OnDisable.Invoke(this);
                return;
            }
            // On hide, the active artifact is asked to sync its battle power; this is skipped when
            // the player has none.
            if (Client.Me.Artifact != null)
            {
                Client.Me.Artifact.SyncBattlePower();
            }
        }
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDestroy;
        void OnDestroy()
        {
            if (__Hotfix0_OnDestroy != null)
            {
                __Hotfix0_OnDestroy.Invoke(this);
                return;
            }
            instance = null;
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SetData;
        public void SetData()
        {
            if (__Hotfix0_SetData != null)
            {
                __Hotfix0_SetData.Invoke(this);
                return;
            }
            // The list is built before UpdateInfo, so RefreshArtifactList inside it finds items
            // and only refreshes their data instead of rebuilding.
            SetArtifactList();
            UpdateInfo(currentArtifact);
        }

        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_UpdateInfo;
        public void UpdateInfo(ArtifactInfo info)
        {
            if (__Hotfix0_UpdateInfo != null)
            {
                __Hotfix0_UpdateInfo.Invoke(this, info);
                return;
            }
            // Both fields are set first, so a non-null info is shown as given and only null
            // triggers the fallback below.
            NowArtifact = currentArtifact = info;
            if (info == null)
            {
                // Fallback order: the active artifact, else the first non-material entry in
                // GetInfoSortByLevel order. If every artifact is a material, or there are none,
                // the selection stays null.
                if(Client.Me.Artifact != null)
                {
                    NowArtifact = currentArtifact = Client.Me.Artifact;
                }
                else if (Client.Artifact.GetInfoSortByLevel().Count>0)
                {
                    List<ArtifactInfo> artifactList = Client.Artifact.GetInfoSortByLevel();
                    foreach (ArtifactInfo item in artifactList)
                    {
                        if (!item.Data.IsMat)
                        {
                            NowArtifact = currentArtifact = item;
                            break;
                        }
                    }
                }
            }
            // With no selection, none of the panels are updated and they keep whatever they showed
            // before.
            if (currentArtifact != null)
            {
                UpdateBaseInfo();
                UpdateSkills();
                RefreshArtifactList();
                UpdateLockInfo();
                UpdateButtons();
            }
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_UpdateBaseInfo;
        void UpdateBaseInfo()
        {
            if (__Hotfix0_UpdateBaseInfo != null)
            {
                __Hotfix0_UpdateBaseInfo.Invoke(this);
                return;
            }
            txtArtifactName.text = currentArtifact.Data.Name;
            txtBattlePoint.text = currentArtifact.GetBattlePoint().ToString();
            txtLevel.text = "Lv." + currentArtifact.Level.ToString();
            txtNowExp.text = currentArtifact.Level.NowLevelExp + "/" + currentArtifact.Level.NowLevelMaxExp;
            // Fraction of the current level already filled. For example, 30 of 120 exp gives 0.25.
            sliNowExp.value =  (float)currentArtifact.Level.NowLevelExp/ (float)currentArtifact.Level.NowLevelMaxExp;
            imgArtifactRating.spriteName = ModArtifact.GetRatingIcon(currentArtifact.Data.Rating.Name);
            rawArtifactPicture.mainTexture = XPlugin.Update.UResources.Load<Texture>(currentArtifact.Data.Pic);
            rawArtifactPicture.type = UIBasicSprite.Type.Simple;
            txtStory.text = currentArtifact.Data.Description;
            txtLife.text = currentArtifact.Attr.Life.ToString();
            txtPAttack.text = currentArtifact.Attr.PAttack.ToString();
            txtMAttack.text = currentArtifact.Attr.MAttack.ToString();
            txtPArmor.text = currentArtifact.Attr.PArmor.ToString();
            txtMArmor.text = currentArtifact.Attr.MArmor.ToString();
            // The active tag is compared by reference, so it shows only when the selection is the
            // very object held in Client.Me.Artifact.
            goActiveTag.SetActive(currentArtifact == Client.Me.Artifact);
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_UpdateSkills;
        public void UpdateSkills()
        {
            if (__Hotfix0_UpdateSkills != null)
            {
                __Hotfix0_UpdateSkills.Invoke(this);
                return;
            }
            skillItem.SetInfo(currentArtifact);
            foreach (ArtifactTalentItem item in talentItems)
            {
                item.SetInfo(currentArtifact);
            }
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SetArtifactList;
        public void SetArtifactList()
        {
            if (__Hotfix0_SetArtifactList != null)
            {
                __Hotfix0_SetArtifactList.Invoke(this);
                return;
            }
            // Material artifacts are filtered out, and the rest are cast to object for the list
            // content's setData.
            List<object> list = new List<object>();
            list.AddRange(Client.Artifact.GetInfoSortByLevel().Where(info =>
                    {
                        return !info.Data.IsMat;
                    })
                    .Cast<object>());
            contentMyArtifacts.setData(list);
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_RefreshArtifactList;
        public void RefreshArtifactList()
        {
            if (__Hotfix0_RefreshArtifactList != null)
            {
                __Hotfix0_RefreshArtifactList.Invoke(this);
                return;
            }
            // The list is rebuilt only when it has no items; otherwise the existing items just
            // refresh their data.
            if (contentMyArtifacts.getItemList().Length > 0)
            {
                contentMyArtifacts.RefreshItemData();
            }
            else
            {
                SetArtifactList();
            }
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_UpdateLockInfo;
        public void UpdateLockInfo()
        {
            if (__Hotfix0_UpdateLockInfo != null)
            {
                __Hotfix0_UpdateLockInfo.Invoke(this);
                return;
            }
            // If the player owns fewer locks than slots currently locked, a tip is shown and every
            // talent item is unlocked. For example, 1 lock owned with 2 slots locked unlocks both.
            if ((int)Client.Me.TalentLock.Amount < UseLockNum())
            {
                DialogRootController.instance.ShowTipDialog("天赋锁不足，已打开被锁天赋！");
                foreach (ArtifactTalentItem item in talentItems)
                {
                    item.IsLock = false;
                }
            }
            // Remaining locks = owned minus locked slots, counted after any unlocking above. For
            // example, 5 owned with 2 locked shows "x3".
            txtTaltentLockNum.text = "x" + ((int)Client.Me.TalentLock.Amount - UseLockNum()).ToString();
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_UpdateButtons;
        public void UpdateButtons()
        {
            if (__Hotfix0_UpdateButtons != null)
            {
                __Hotfix0_UpdateButtons.Invoke(this);
                return;
            }
            if (currentArtifact == null)
            {
                return;
            }
            // Full experience at the current level means the next step is a breakthrough.
            // BtnIntensify uses the same test, so the label always matches the dialog it opens.
            if (currentArtifact.Level.NowLevelExp == currentArtifact.Level.NowLevelMaxExp)
            {
                btnIntensifier.labButton.text = "突破";
            }
            else
            {
                btnIntensifier.labButton.text = "铸造";
            }
        }

        private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_UseLockNum;
        public int UseLockNum()
        {
            if (__Hotfix0_UseLockNum != null)
            {
                return __Hotfix0_UseLockNum.Invoke(this);
            }
            // Count of talent items currently flagged IsLock.
            return LockTalentIDs().Length;
        }
        private static XLua.__Gen_Hotfix_Delegate733 __Hotfix0_LockTalentIDs;
        private int[] LockTalentIDs()
        {
            if (__Hotfix0_LockTalentIDs != null)
            {
                return __Hotfix0_LockTalentIDs.Invoke(this);
            }
            List<int> idList = new List<int>();
            foreach (ArtifactTalentItem item in talentItems)
            {
                if (item.IsLock)
                {
                    // Collects each locked item's slotIndex, in talentItems order. The same array
                    // feeds the lock count, the reset status check, the cost and the reset
                    // request.
                    idList.Add(item.slotIndex);
                }
            }
            return idList.ToArray();
        }
        private static XLua.__Gen_Hotfix_Delegate734 __Hotfix0_UnlockTalents;
        private List<ArtifactSkillData> UnlockTalents()
        {
            if (__Hotfix0_UnlockTalents != null)
            {
                return __Hotfix0_UnlockTalents.Invoke(this);
            }
            List<ArtifactSkillData> idList = new List<ArtifactSkillData>();
            foreach (ArtifactTalentItem item in talentItems)
            {
                // Items that are unlocked via IsUnlock but not locked. Their skill data becomes
                // the talent list of the reset notice dialog.
                if (item.IsLock == false && item.IsUnlock)
                {
                    idList.Add(item.SkillData);
                }
            }
            return idList;
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_BtnSetMain;
        public void BtnSetMain()
        {
            if (__Hotfix0_BtnSetMain != null)
            {
                __Hotfix0_BtnSetMain.Invoke(this);
                return;
            }
            // SetMain is only sent when the selection is not already active. Its callback ignores
            // isOK and always redraws the board.
            if (currentArtifact != Client.Me.Artifact)
                currentArtifact.SetMain(isOK =>
                    {
                        UpdateInfo(currentArtifact);
                    });
            else
            {
                DialogRootController.instance.ShowTipDialog("当前神器已激活");
            }
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_BtnIntensify;
        public void BtnIntensify()
        {
            if (__Hotfix0_BtnIntensify != null)
            {
                __Hotfix0_BtnIntensify.Invoke(this);
                return;
            }
            if (currentArtifact == null)
            {
                return;
            }
            if (currentArtifact.Level.NowLevelExp == currentArtifact.Level.NowLevelMaxExp)
            {
                DialogRootController.instance.ShowDialog(DialogType.ArtifactBreach, false);
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.ArtifactIntensifier, false);
            }
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_BtnResetSkill;
        public void BtnResetSkill()
        {
            if (__Hotfix0_BtnResetSkill != null)
            {
                __Hotfix0_BtnResetSkill.Invoke(this);
                return;
            }
            // The status comes from the artifact and the locked slot indices. Each status leads
            // either to a tip or to a dialog.
            switch (currentArtifact.GetResetSkillStatus(LockTalentIDs()))
            {
                case ArtifactResetSkillStatus.AllLocked:
                    DialogRootController.instance.ShowTipDialog("天赋已加锁无法洗炼");
                    break;
                case ArtifactResetSkillStatus.IsMat:
                    DialogRootController.instance.ShowTipDialog("材料神器无法洗炼");
                    break;
                case ArtifactResetSkillStatus.NoGem:
                    UIInfo.ShowNoGemTip();
                    break;
                case ArtifactResetSkillStatus.NoLock:
                    // On confirm, the notice closes and the talent lock purchase dialog opens in
                    // its place.
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "当前天赋锁不足，是否购买天赋锁？", () =>
                        {
                            DialogRootController.instance.CloseDialog();
                            DialogRootController.instance.ShowDialog(DialogType.BuyTalentLock, false);
                        }, null, 2, "确 定", "取 消");
                    break;
                case ArtifactResetSkillStatus.OK:
                    // The notice dialog's static fields are filled before it is shown, so it can
                    // read the talents, the cost and the confirm action when it opens.
                    ResetTalentNoticeDialog.Talents = UnlockTalents();
                    // Cost = reset count for the locked slots × the rating's ResetCostGem. For
                    // example, a count of 2 at 50 gems gives 100.
                    ResetTalentNoticeDialog.Cost = currentArtifact.GetResetCount(LockTalentIDs()) * (int)currentArtifact.Data.Rating.ResetCostGem;
                    ResetTalentNoticeDialog.OKAction = () =>
                    {
                        // The locked slots are read again at confirm time rather than when the
                        // dialog opened, so lock changes made in between are what get sent.
                        currentArtifact.ResetSkill(LockTalentIDs(), ret =>
                            {
                                // The result is ignored; the board always redraws and the top
                                // dialog closes.
                                UpdateInfo(currentArtifact);
                                DialogRootController.instance.CloseDialog();
                            });
                    };
                    DialogRootController.instance.ShowDialog(DialogType.ResetTalentNotice, false);
                    break;
            }
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_BtnShowRule;
        public void BtnShowRule()
        {
            if (__Hotfix0_BtnShowRule != null)
            {
                __Hotfix0_BtnShowRule.Invoke(this);
                return;
            }
            DialogRootController.instance.ShowDialog(DialogType.ArtifactRule, false);
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_BtnShowBuyTalentLock;
        public void BtnShowBuyTalentLock()
        {
            if (__Hotfix0_BtnShowBuyTalentLock != null)
            {
                __Hotfix0_BtnShowBuyTalentLock.Invoke(this);
                return;
            }
            DialogRootController.instance.ShowDialog(DialogType.BuyTalentLock, false);
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_BtnDiscardedTalents;
        public void BtnDiscardedTalents()
        {
            if (__Hotfix0_BtnDiscardedTalents != null)
            {
                __Hotfix0_BtnDiscardedTalents.Invoke(this);
                return;
            }
            // The discarded talent dialog opens only when the request reports success.
            currentArtifact.GetReuseSkill((sucess =>
                {
                    if (sucess)
                    {
                        DialogRootController.instance.ShowDialog(DialogType.DiscardedTalent, false);
                    }
                }));
        }

    }
}
