/*
 * Holds, in static fields, the values that one screen sets before a dialog opens, and offers
 * helpers that open the game's common notice dialogs. Because every member is static, each value
 * lasts for the whole process and is shared by every caller until it is overwritten. The helpers
 * follow one order: write the fields first, then call DialogRootController.instance.ShowDialog.
 * ShowChatPlayerInfoDialog, ShowVIPInfo and ShowDiamondInfo work this way. The prompts for low
 * gems, gold and stamina, and the payment flow in PayOrder and PayCallback, chain into one
 * another. For example, a stamina purchase that lacks gems leads to the gem prompt, and that leads
 * to the diamond dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    /// <summary>
    /// Static holder that needs no instance. Nothing here resets the fields, so a value set for one
    /// dialog is still there the next time any screen reads it.
    /// </summary>
    public class UIInfo
    {
        //Sweep Result
        static SweepResult showSweepResult = null;

        //SignIn
        static GameClient.SignInData showSignInData = null;

        //Shop
        static ShopItemInfo showShopItemInfo = null;
        /// <summary>
        /// Backing field for GuildAcrossPlayerInfo. It starts null and changes only through the
        /// property's setter.
        /// </summary>
        static GameClient.GuildAcrossPlayerInfo guildAcrossPlayerInfo = null;

		public static GameClient.GuildAcrossPlayerInfo GuildAcrossPlayerInfo
		{
            set 
            {
                guildAcrossPlayerInfo = value;
            }
            get 
            {
                return guildAcrossPlayerInfo;
            }
		}
        static GameClient.PayOrderInfo payOrderInfo = null;

		public static GameClient.PayOrderInfo PayOrderInfo
		{
            set 
            {
                payOrderInfo = value;
            }
            get 
            {
                return payOrderInfo;
            }
		}

        /// <summary>
        /// Starts false and changes only when a caller sets IsFirstStart.
        /// </summary>
        static bool isFirstStart = false;
        public static bool IsFirstStart
        {
            set
            {
                isFirstStart = value;
            }
            get
            {
                return isFirstStart;
            }
        }

        static HeroInfo showHeroInfo = null;
        /// <summary>
        /// The getter is lazy. While nothing has been set, the first read takes element 0 of
        /// Client.Me.GetMyHeros() and stores it, so later reads return that same hero until a
        /// caller assigns another one.
        /// </summary>
        public static HeroInfo ShowHeroInfo
        {
            set
            {
                showHeroInfo = value;
            }
            get
            {
                // The fallback is stored in the field and not just returned. Setting the property
                // back to null makes the next read fetch element 0 again.
                if (showHeroInfo == null)
                    showHeroInfo = Client.Me.GetMyHeros()[0];
                return showHeroInfo;
            }
        }

        static SkillInfo showSkillInfo = null;
        public static SkillInfo ShowSkillInfo
        {
            set
            {
                showSkillInfo = value;
            }
            get
            {
                return showSkillInfo;
            }
        }

        /// <summary>
        /// Typed as object, so readers must cast it to whatever type the writing screen stored.
        /// </summary>
        static object battleLevel = null;
        public static object BattleLevel
        {
            set
            {
                battleLevel = value;
            }
            get
            {
                return battleLevel;
            }
        }

        static int latestChapterIndex = 0;

        public static int LatestChapterIndex
        {
            set
            {
                latestChapterIndex = value;
            }

            get
            {
                return latestChapterIndex;
            }
        }

        /// <summary>
        /// Public fields such as this one have no accessor logic; any code can read or write them
        /// directly.
        /// </summary>
        public static int ShowCharacterToggle = 0;

        public static float HeroListBarValue = 0f;

        public static ItemInfo RetEnchantItemInfo = null;


        public static GuildInfo ShowGuildInfo = null;



        /// <summary>
        /// Created once at class load and never replaced here, so callers share this single list
        /// and must clear it themselves.
        /// </summary>
        public static List<GuildLog> ShowGuildLogList = new List<GuildLog>();


        public static List<ItemData> ShowProductItemData = new List<ItemData>();

        /// <summary>
        /// The old and new rank pair below, with the rating pair and the player level pair, hold
        /// before-and-after snapshots. A caller sets both halves before the screen that compares
        /// them opens.
        /// </summary>
        static HeroRankState showHeroOldRank = null;
        public static HeroRankState ShowHeroOldRank
        {
            set
            {
                showHeroOldRank = value;
            }
            get
            {
                return showHeroOldRank;
            }
        }
        static HeroRankState showHeroNewRank = null;
        public static HeroRankState ShowHeroNewRank
        {
            set
            {
                showHeroNewRank = value;
            }
            get
            {
                return showHeroNewRank;
            }
        }
        static HeroRatingState showHeroOldRating = null;
        public static HeroRatingState ShowHeroOldRating
        {
            set
            {
                showHeroOldRating = value;
            }
            get
            {
                return showHeroOldRating;
            }
        }
        static HeroRatingState showHeroNewRating = null;
        public static HeroRatingState ShowHeroNewRating
        {
            set
            {
                showHeroNewRating = value;
            }
            get
            {
                return showHeroNewRating;
            }
        }
        /// <summary>
        /// Each call adds one more handler to Client.Me.OnUpgrade with +=. Calling it twice makes a
        /// single upgrade run the body twice. The handler first calls
        /// LoginManager.Ins.OnLoginServer(2), then opens the TeamUp dialog with the old and new
        /// state from the event.
        /// </summary>
        public static void RegisterPlayerUpgrade()
        {
            Client.Me.OnUpgrade += (oldState, newState) =>
            {
                LoginManager.Ins.OnLoginServer(2);
                DialogRootController.instance.ShowDialog(DialogType.TeamUp, oldState, newState);
            };
        }
        static PlayerLevelState playerOldLevel = null;
        public static PlayerLevelState PlayerOldLevel
        {
            set
            {
                playerOldLevel = value;
            }
            get
            {
                return playerOldLevel;
            }
        }
        static PlayerLevelState playerNewLevel = null;
        public static PlayerLevelState PlayerNewLevel
        {
            set
            {
                playerNewLevel = value;
            }
            get
            {
                return playerNewLevel;
            }
        }

        static int showHeroClass = 0;
        public static int ShowHeroClass
        {
            get
            {
                return showHeroClass;
            }
            set
            {
                showHeroClass = value;
            }
        }

        /// <summary>
        /// Defaults to ItemClass.All, so an item filter that is read before anything sets it covers
        /// all classes.
        /// </summary>
        static ItemClass showItemClass = ItemClass.All;
        public static ItemClass ShowItemClass
        {
            get
            {
                return showItemClass;
            }
            set
            {
                showItemClass = value;
            }
        }

        static BagItemInfo showItemInfo = null;
        public static BagItemInfo ShowItemInfo
        {
            get
            {
                return showItemInfo;
            }
            set
            {
                showItemInfo = value;
            }
        }

        /// <summary>
        /// Defaults to FightPrepareClass.None until a screen chooses a fight kind.
        /// </summary>
        static FightPrepareClass fightClass = FightPrepareClass.None;
        public static FightPrepareClass FightClass
        {
            get
            {
                return fightClass;
            }
            set
            {
                fightClass = value;
            }
        }

        static ArenaEnemy enemyInfo = null;
        public static ArenaEnemy EnemyInfo
        {
            get
            {
                return enemyInfo;
            }
            set
            {
                enemyInfo = value;
            }
        }

        /// <summary>
        /// Starts true. Only callers change it; nothing in this class reads it.
        /// </summary>
        static bool canUpdateEnemy = true;
        public static bool CanUpdateEnemy
        {
            get
            {
                return canUpdateEnemy;
            }
            set
            {
                canUpdateEnemy = value;
            }
        }

        static ArenaEnemy showTeamInfo = null;
        public static ArenaEnemy ShowTeamInfo
        {
            get
            {
                return showTeamInfo;
            }
            set
            {
                showTeamInfo = value;
            }
        }

        /// <summary>
        /// Starts true, unlike most flags here, which start false.
        /// </summary>
        static bool isNewRuneStoneInfo = true;
        public static bool IsNewRuneStoneInfo
        {
            get
            {
                return isNewRuneStoneInfo;
            }
            set
            {
                isNewRuneStoneInfo = value;
            }
        }

        static RuneStoneInfo showRuneStoneInfo = null;
        public static RuneStoneInfo ShowRuneStoneInfo
        {
            get
            {
                return showRuneStoneInfo;
            }
            set
            {
                showRuneStoneInfo = value;
            }
        }

        static ItemData showItemData = null;
        public static ItemData ShowItemData
        {
            get
            {
                return showItemData;
            }
            set
            {
                showItemData = value;
            }
        }

        static int showProductIndex = 0;
        public static int ShowProductIndex
        {
            get
            {
                return showProductIndex;
            }
            set
            {
                showProductIndex = value;
            }
        }

        static ItemData showGetItemData = null;
        public static ItemData ShowGetItemData
        {
            get
            {
                return showGetItemData;
            }
            set
            {
                showGetItemData = value;
            }
        }

        static string noticeText = null;
        public static string NoticeText
        {
            get
            {
                return noticeText;
            }
            set
            {
                noticeText = value;
            }
        }

        /// <summary>
        /// The getter never returns null. When nothing is set, it builds a new lambda on each read
        /// that only calls CloseDialog, so an OK button always at least closes the dialog. The
        /// field itself stays null.
        /// </summary>
        static Action noticeOKAction = null;
        public static Action NoticeOKAction
        {
            get
            {
                if (noticeOKAction == null)
                    return () => { DialogRootController.instance.CloseDialog(); };
                return noticeOKAction;
            }
            set
            {
                noticeOKAction = value;
            }
        }

        /// <summary>
        /// Same fallback as NoticeOKAction. An unset cancel handler reads as a fresh close-dialog
        /// lambda, and the stored field stays null.
        /// </summary>
        static Action noticeNOAction = null;
        public static Action NoticeNOAction
        {
            get
            {
                if (noticeNOAction == null)
                    return () => { DialogRootController.instance.CloseDialog(); };
                return noticeNOAction;
            }
            set
            {
                noticeNOAction = value;
            }

        }

        /// <summary>
        /// Starts at 2, the upper end of the range that the setter allows.
        /// </summary>
        static int noticeButtonCount = 2;
        public static int NoticeButtonCount
        {
            get
            {
                return noticeButtonCount;
            }
            set
            {
                // Mathf.Clamp keeps the count between 1 and 2. For example, 0 becomes 1, 3 becomes
                // 2, and 1 or 2 pass through unchanged.
                noticeButtonCount = Mathf.Clamp(value, 1, 2);
            }
        }

        /// <summary>
        /// Default labels for the OK and cancel buttons. They are plain public fields, so one
        /// screen's change stays for all later notices.
        /// </summary>
        public static string NoticeButtonTextOK = "确 定";
        public static string NoticeButtonTextNO = "取 消";

        static CampaignType showChapterType = CampaignType.Normal;
        public static CampaignType ShowChapterType
        {
            get
            {
                return showChapterType;
            }
            set
            {
                showChapterType = value;
            }
        }

        public static RewardItemInfo ShowIsSignInNormal = null;
        public static RewardItemInfo ShowIsSignInVip = null;

        public static bool IsTimeOut = false;

        public static int ShowHeadID = 0;

        public static SweepResult ShowSweepResult
        {
            set
            {
                showSweepResult = value;
            }

            get
            {
                return showSweepResult;
            }
        }

        public static GameClient.SignInData ShowSignInData
        {
            set
            {
                showSignInData = value;
            }

            get
            {
                return showSignInData;
            }
        }

        public static TrialChapter ShowTrialChapter = null;

        /// <summary>
        /// Pairs a HeroData with an optional ItemInfo. The item defaults to null when only a hero
        /// is given.
        /// </summary>
        public class OnUIGetData
        {
            public OnUIGetData(HeroData _hero, ItemInfo _item = null)
            {
                heroData = _hero;
                itemInfo = _item;
            }

            public HeroData heroData;
            public ItemInfo itemInfo;
        }

        /// <summary>
        /// ShowOnGetHeroData and ShowOnGetItemInfo read only element 0 of this list. Callers that
        /// want the next entry shown must remove the first one.
        /// </summary>
        public static List<OnUIGetData> ShowOnUIGetData = new List<OnUIGetData>();

        public static Action<HeroInfo> ShowEnchantHeroAction = null;

        public static HeroInfo ShowEnchantHeroInfo = null;

        public static RuneStoneInfo ShowEnchantEquipmentInfo = null;

        public static UIRankingType ShowUIRankingType = UIRankingType.Arena;

        public static Action<List<RuneStoneInfo>> EquiptmentAction = null;

        public static List<RewardItemInfo> ShowRewardItemInfoList = null;

        /// <summary>
        /// Default title and tip text for a received-items dialog. They are plain public fields
        /// that any screen may change.
        /// </summary>
        public static string GetItemDialogTitle = "获得";
        public static string GetItemDialogTip = "恭喜您已获得以下物品：";

        /// <summary>
        /// Starts at -1 rather than 0 and keeps that value until a caller sets a hero ID.
        /// </summary>
        public static int MultiTeamNewHeroID = -1;

        public static List<SystemFunc> ShowNewFuncList = new List<SystemFunc>();

        static GameClient.ShopType showShopType = GameClient.ShopType.Normal;
        public static GameClient.ShopType ShowShopType
        {
            set
            {
                showShopType = value;
            }

            get
            {
                return showShopType;
            }
        }

        static FriendGiftType showGiftType = FriendGiftType.Item;
        public static FriendGiftType ShowGiftType
        {
            set
            {
                showGiftType = value;
            }
            get
            {
                return showGiftType;
            }
        }




        public static ShopItemInfo ShowShopItemInfo
        {
            set
            {
                showShopItemInfo = value;
            }

            get
            {
                return showShopItemInfo;
            }
        }

        /// <summary>
        /// Defaults to AltarCallType.Call1.
        /// </summary>
        static AltarCallType showAltarCallType = AltarCallType.Call1;
        public static AltarCallType ShowAltarCallType
        {
            set
            {
                showAltarCallType = value;
            }
            get
            {
                return showAltarCallType;
            }
        }

        /// <summary>
        /// The getter returns the live list, so callers that add to it change the shared copy.
        /// </summary>
        static List<RewardItemInfo> showAltarItemList = new List<RewardItemInfo>();
        public static List<RewardItemInfo> ShowAltarItemList
        {
            set
            {
                // The setter first empties the list it is about to drop, then stores the new
                // reference. Any screen still holding the old list sees it empty.
                showAltarItemList.Clear();
                showAltarItemList = value;
            }

            get
            {
                return showAltarItemList;
            }
        }


        static GameClient.AltarInfo showAltarInfo = null;
        public static GameClient.AltarInfo ShowAltarInfo
        {
            set
            {
                showAltarInfo = value;
            }
            get
            {
                return showAltarInfo;
            }
        }

        static GameClient.TaskInfo showTaskInfo = null;
        public static GameClient.TaskInfo ShowTaskInfo
        {
            set
            {
                showTaskInfo = value;
            }
            get
            {
                return showTaskInfo;
            }
        }


        /// <summary>
        /// Unlike ShowAltarItemList, this setter swaps the reference without clearing the old list.
        /// </summary>
        static List<RewardItemInfo> showTaskRewardList = new List<RewardItemInfo>();
        public static List<RewardItemInfo> ShowTaskRewardList
        {
            set
            {
                showTaskRewardList = value;
            }

            get
            {
                return showTaskRewardList;
            }
        }

        static Mail showMailData = null;
        public static Mail ShowMailData
        {
            set
            {
                showMailData = value;
            }

            get
            {
                return showMailData;
            }
        }




        static List<BagItemInfo> showSellGoldItemList = new List<BagItemInfo>();

        public static List<BagItemInfo> ShowSellGoldItemList
        {
            set
            {
                showSellGoldItemList = value;
            }

            get
            {
                return showSellGoldItemList;
            }
        }





        static bool isShowVIPInfo = false;

        public static bool IsShowVIPInfo
        {
            get
            {
                return isShowVIPInfo;
            }
            set
            {
                isShowVIPInfo = value;
            }
        }

        static int showVIPIndex = 0;

        public static int ShowVIPIndex
        {
            get
            {
                return showVIPIndex;
            }
            set
            {
                showVIPIndex = value;
            }
        }

        /// <summary>
        /// Sets IsShowVIPInfo to true and ShowVIPIndex to index, then opens the Diamond dialog.
        /// ShowDiamondInfo opens the same dialog type. The two entry points differ only in the
        /// values written to these two statics before the call.
        /// </summary>
        public static void ShowVIPInfo(int index = 0)
        {
            IsShowVIPInfo = true;
            ShowVIPIndex = index;
            // The statics are written before ShowDialog runs, so any read of them during the
            // opening already sees the new values.
            DialogRootController.instance.ShowDialog(DialogType.Diamond, false);
        }
        /// <summary>
        /// Resets the VIP flag to false and the index to 0 before opening the same Diamond dialog.
        /// A previous ShowVIPInfo call therefore leaves no trace behind.
        /// </summary>
        public static void ShowDiamondInfo()
        {
            IsShowVIPInfo = false;
            ShowVIPIndex = 0;
            DialogRootController.instance.ShowDialog(DialogType.Diamond, false);
        }

        static Transform showTipInfoPos = null;
        public static Transform ShowTipInfoPos
        {
            set
            {
                showTipInfoPos = value;
            }
            get
            {
                return showTipInfoPos;
            }
        }

        /// <summary>
        /// The checks run in order. A func with IsCashConsumeFunc true takes the recharge branch
        /// even if IsVIPFunc is also true. A func that is neither gets only a tip with its
        /// Description.
        /// </summary>
        public static void ShowFuncTip(SystemFunc func)
        {
            if (func.IsCashConsumeFunc)
            {
                // Two-line notice: the func's description, a newline, then a fixed question. The
                // confirm action closes this notice and only then opens the diamond page, so the
                // two dialogs do not stack. The trailing null and 2 pass no cancel action and a
                // button count of 2.
                DialogRootController.instance.ShowDialog(DialogType.Notice,
                    string.Format("{0}\n{1}", func.Description, "是否前往充值？"),
                    () =>
                    {
                        DialogRootController.instance.CloseDialog();
                        ShowDiamondInfo();
                    }, null, 2);
            }
            else if (func.IsVIPFunc)
            {
                // Same shape as the cash branch. The confirm action opens the VIP page at
                // func.TargetVIP through ShowVIPInfo, which sets ShowVIPIndex to that value.
                DialogRootController.instance.ShowDialog(DialogType.Notice,
                    string.Format("{0}\n{1}", func.Description, "是否查看VIP特权？"),
                    () =>
                    {
                        DialogRootController.instance.CloseDialog();
                        ShowVIPInfo(func.TargetVIP);
                    }, null, 2);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(func.Description);
            }
        }

        /// <summary>
        /// Two-button notice whose confirm action closes it and then calls ShowDiamondInfo.
        /// ShowNoStaminaTip's NoGem case also comes here.
        /// </summary>
        public static void ShowNoGemTip()
        {
            DialogRootController.instance.ShowDialog(DialogType.Notice,
                "钻石不足，是否充值？",
                () =>
                {
                    DialogRootController.instance.CloseDialog();
                    ShowDiamondInfo();
                }, null, 2);
        }

        /// <summary>
        /// tipText is shown only when the alchemy function is unlocked. When it is locked, a fixed
        /// message appears with no action and a button count of 1, and tipText is ignored.
        /// </summary>
        public static void ShowNoGoldTip(string tipText= "金币不足，是否使用炼金术？")
        {
            if (Client.Alchemy.GetFunc().Unlocked)
            {
                DialogRootController.instance.ShowDialog(DialogType.Notice,
                    tipText,
                    () =>
                    {
                        DialogRootController.instance.CloseDialog();
                        // The Gold dialog opens only after the notice is closed, so the two
                        // dialogs are not shown together.
                        DialogRootController.instance.ShowDialog(DialogType.Gold, false);
                    }, null, 2);
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.Notice,
                    "您的金币不足。",
                    null, null, 1);
            }
        }

        /// <summary>
        /// Builds the notice text from five values: buy cost, stamina amount, today's count, daily
        /// limit and a suffix. For example, with cost 50, amount 120 and 3 of 5 buys used, the text
        /// shows 50, 120 and 3/5. The suffix is empty unless the buy state is already
        /// NoRemainTimes. In that case its ending depends on whether the VIP level is at its
        /// maximum.
        /// </summary>
        public static void ShowNoStaminaTip()
        {
            DialogRootController.instance.ShowDialog(DialogType.Notice,
                    string.Format("当前体力不足，是否花费{0}钻石购买{1}体力？\n（今日购买{2}/{3}次）{4}",
                    Client.Me.Stamina.BuyGemCost, Client.Me.Stamina.BuyStaAmount,
                    Client.Me.Stamina.TodayBuyTimes, Client.Me.Stamina.BuyLimit,
                    Client.Me.Stamina.GetBuyState() == StaminaBuyState.NoRemainTimes ? string.Format("今日购买次数不足{0}", Client.Me.VIPLevel.IsMaxLevel ? "。" : "，是否查看VIP特权?") : string.Empty),
                    () =>
                    {
                        // The buy state is read again when the button is pressed, not reused from
                        // when the text was built. The chosen branch therefore matches the
                        // player's state at that moment.
                        switch (Client.Me.Stamina.GetBuyState())
                        {
                            case StaminaBuyState.CanBuy:
                                {
                                    // The dialog closes only when the purchase callback reports
                                    // true. On false, the notice stays open with no extra message.
                                    // Any later state, such as a now empty gem balance, is picked
                                    // up by the next press.
                                    Client.Me.Stamina.BuyStamina((ret) =>
                                    {
                                        if (ret)
                                        {
                                            DialogRootController.instance.CloseDialog();
                                            DialogRootController.instance.ShowTipDialog("购买体力成功");
                                        }
                                    });
                                }
                                break;
                            case StaminaBuyState.NoGem:
                                {
                                    // Closes the stamina notice before ShowNoGemTip opens its own
                                    // notice.
                                    DialogRootController.instance.CloseDialog();
                                    ShowNoGemTip();
                                }
                                break;
                            case StaminaBuyState.NoRemainTimes:
                                {
                                    DialogRootController.instance.CloseDialog();
                                    // At the maximum VIP level there is nothing more to offer, so
                                    // only a tip is shown. Otherwise the VIP page opens with
                                    // Client.Me.VIPLevel passed as the index.
                                    if (Client.Me.VIPLevel.IsMaxLevel)
                                        DialogRootController.instance.ShowTipDialog("当日购买体力次数已达上限");
                                    else
                                        ShowVIPInfo(Client.Me.VIPLevel);
                                }   
                                break;
                        }
                    }, null, 2);
        }

        static ItemData showTipItemData = null;
        public static ItemData ShowTipItemData
        {
            set
            {
                showTipItemData = value;
            }
            get
            {
                return showTipItemData;
            }
        }

        static EnemyDef showTipEnemyDef = null;
        public static EnemyDef ShowTipEnemyDef
        {
            set
            {
                showTipEnemyDef = value;
            }
            get
            {
                return showTipEnemyDef;
            }
        }

        static TalentInfo showTipTalentInfo = null;
        public static TalentInfo ShowTipTalentInfo
        {
            set
            {
                showTipTalentInfo = value;
            }
            get
            {
                return showTipTalentInfo;
            }
        }

        static BuffInfo showTipSkillInfo = null;
        public static BuffInfo ShowTipSkillInfo
        {
            set
            {
                showTipSkillInfo = value;
            }
            get
            {
                return showTipSkillInfo;
            }
        }

        static GuildPlayer showGuildPlayer = null;
        public static GuildPlayer ShowGuildPlayer
        {
            set
            {
                showGuildPlayer = value;
            }
            get
            {
                return showGuildPlayer;
            }
        }

        static MeleeInfo showMeleeInfo = null;
        public static MeleeInfo ShowMeleeInfo
        {
            set
            {
                showMeleeInfo = value;
            }
            get
            {
                return showMeleeInfo;
            }
        }

        static List<HeroInfo> showPVPHeros = null;
        public static List<HeroInfo> ShowPVPHeros
        {
            set
            {
                showPVPHeros = value;
            }
            get
            {
                return showPVPHeros;
            }
        }

        static FakeMeleePlayer showPVPPlayer = null;
        public static FakeMeleePlayer ShowPVPPlayer
        {
            set
            {
                showPVPPlayer = value;
            }
            get
            {
                return showPVPPlayer;
            }
        }

        /// <summary>
        /// Lazy like ShowHeroInfo. The first read while null loads and stores
        /// Client.Me.GetAllHeros(). Setting null makes the next read load the list again. The
        /// backing field is declared further down in the class.
        /// </summary>
        public static System.Collections.Generic.List<GameClient.HeroData> ShowHeroDataList
        {
            set
            {
                showHeroDataList = value;
            }
            get
            {
                if (showHeroDataList == null)
                    showHeroDataList = Client.Me.GetAllHeros();
                return showHeroDataList;
            }
        }

        static List<SpriteData> showSpriteData = null;
        public static List<SpriteData> ShowSpriteData
        {
            set
            {
                showSpriteData = value;
            }
            get
            {
                return showSpriteData;
            }
        }

        static Action<int> changeHeadIconAction = null;
        public static Action<int> ChangeHeadIconAction
        {
            set
            {
                changeHeadIconAction = value;
            }
            get
            {
                return changeHeadIconAction;
            }
        }

        /// <summary>
        /// Returns the hero of the first queued OnUIGetData entry, or null when the list is empty.
        /// The list is never indexed out of range.
        /// </summary>
        public static GameClient.HeroData ShowOnGetHeroData
        {
            get
            {
                if (ShowOnUIGetData.Count > 0)
                    return ShowOnUIGetData[0].heroData;
                return null;
            }
        }

        /// <summary>
        /// Same rule as ShowOnGetHeroData, for the item of the first entry. The item can still be
        /// null when that entry was built with a hero only.
        /// </summary>
        public static ItemInfo ShowOnGetItemInfo
        {
            get
            {
                if (ShowOnUIGetData.Count > 0)
                    return ShowOnUIGetData[0].itemInfo;
                return null;
            }
        }

        /// <summary>
        /// Maps each failed redeem-code state to its own tip. The default case shows nothing, so
        /// any state not listed here, success included, produces no message from this method.
        /// </summary>
        public static void ShowCallBack(RewardCodeState state)
        {
            switch (state)
            {
                case RewardCodeState.Limited:
                    DialogRootController.instance.ShowTipDialog("您已使用过此类型兑换码，不能再次使用");
                    break;
                case RewardCodeState.AlreadyUsed:
                    DialogRootController.instance.ShowTipDialog("已使用过该兑换码");
                    break;
                case RewardCodeState.NotExist:
                    DialogRootController.instance.ShowTipDialog("兑换码不存在或已过期");
                    break;
                case RewardCodeState.UsedOut:
                    DialogRootController.instance.ShowTipDialog("兑换码已用完");
                    break;
                default:
                    break;
            }
        }

        static List<GameClient.HeroData> showHeroDataList = null;

        public static string ShowWaitingText = "连接中...";

        public static List<NoticeTip.NoticeTipData> ShowNoticeTipData = new List<NoticeTip.NoticeTipData>();

        /// <summary>
        /// Stores the player before opening the ChatPlayerInfo dialog. ShowChatPlayerInfo already
        /// holds this player by the time ShowDialog is called.
        /// </summary>
        public static void ShowChatPlayerInfoDialog(GameClient.PlayerInfo _info)
        {
            ShowChatPlayerInfo = _info;
			DialogRootController.instance.ShowDialog(DialogType.ChatPlayerInfo, false);
        }

        public static PlayerInfo ShowChatPlayerInfo = null;

        public static FriendInfo ShowFriendInfo = null;

        public static int ShowChatWindowIndex = 0;

        public static bool IsAssignPersonalChat = false;

        static WorldBossInfo showWorldBossInfo = null;
        /// <summary>
        /// When nothing is set, the getter returns Client.WorldBoss.GetCurrentField() on every read
        /// without storing it, unlike the hero getters, which cache their fallback. The result can
        /// therefore change between reads.
        /// </summary>
        public static WorldBossInfo ShowWorldBossInfo
        {
            get 
            {
                if (showWorldBossInfo == null)
                    return Client.WorldBoss.GetCurrentField();
                return showWorldBossInfo; 
            }
            set
            {
                showWorldBossInfo = value;
            }
        }
        public static BossBuff ShowWorldBossBuff = null;

        public static List<string> ShowMsgTipList = new List<string>();

        static ArtifactInfo showTipArtifactInfo = null;
        public static ArtifactInfo ShowTipArtifactInfo
        {
            set
            {
                showTipArtifactInfo = value;
            }
            get
            {
                return showTipArtifactInfo;
            }
        }

        public static Action OnBackMain = null;
        public static Action OnBackCaptureScreen = null;
        public static ActivityShopType ActivityShopType = ActivityShopType.Normal;

        /// <summary>
        /// Looks up the order by its price. A missing order only shows a tip. An order in any state
        /// other than CanPay is passed to PayStateMsg.ShowState, and only a payable order calls Pay
        /// with PayCallback.
        /// </summary>
        public static void PayOrder(int price)
        {
            PayOrderInfo payOrder = Client.IAP.GetOrderByPrice(price);
            if(payOrder != null)
            {                
                PayState state = payOrder.GetPayState();
                if (state == PayState.CanPay)
                {
                    payOrder.Pay(PayCallback);
                }
                else
                {
                    PayStateMsg.ShowState(state);
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("该价格的订单不存在");
            }
        }

        /// <summary>
        /// Three outcomes. ret false shows a payment-failed tip. ret true with getReward shows a
        /// success tip and plays the store purchase sound. ret true without getReward asks the
        /// player to retry the reward query.
        /// </summary>
        static void PayCallback(bool ret, bool getReward)
        {
            if (ret)
            {
                if (getReward)
                {
                    DialogRootController.instance.ShowTipDialog("充值成功！");
                    AudioController.Instance.SetAudio(AudioName.Audio_Store_Buy, false, AudioState.Play);
                }
                else
                {
                    // The retry notice passes its own button labels in place of the
                    // NoticeButtonText defaults. Its confirm action calls Client.IAP.GetReward
                    // with this same PayCallback, so each failed query can open this notice again
                    // and the retry can repeat any number of times.
                    DialogRootController.instance.ShowDialog(DialogType.Notice,
                        "未查询到相应订单，请稍后重试！\n如果充值成功但未到账，请联系客服！",
                        () =>
                        {
                            Client.IAP.GetReward(PayCallback);
                        }, null, 2, "重 试", "取 消");
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("支付失败");
            }
        }
    }
}
