/*
 * Drives a set of NGUI screen widgets that read player and device state straight from
 * GameClient.Client and redraw labels, tweens and button states from it. Screens refresh on enable
 * and by subscribing to MainNGUIController navigation events, always removing the same handlers in
 * OnDisable. TopRightButton keeps a static instance that TopRightClose uses to collapse the menu,
 * and it fans open and close effects through TopRightMenuEffect to each TopRightItemEffect.
 * TopRightListButton opens menus or dialogs only after checking feature unlocks and presetting
 * shared UIInfo fields, while TrialsBoard uses a static last-shown type to decide which chapter to
 * rotate to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class PlayerInfoDialog : MonoBehaviour
    {
        public CommonPlayerIcon icon;
        public UILabel labEXP;
        public UILabel labSuperCard;
        public UILabel labID;
        public UILabel labDayCount;
        public UILabel labStaminaCount;
        public UILabel labGuildName;
        public UILabel labGuildID;
        /// <summary>
        /// Exactly one of these two objects is active at a time, depending on whether the player
        /// has a guild.
        /// </summary>
        public GameObject goGuildInfo;
        public GameObject goNoGuildTip;

        /// <summary>
        /// Both sections are redrawn every time the dialog becomes active; the back handler added
        /// here is removed in OnDisable so a hidden dialog stops reacting.
        /// </summary>
        private void OnEnable()
        {
            SetGuildInfo();
            SetPlayerInfo();
            MainNGUIController.Instance.OnBack += OnBack;
        }

        private void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        /// <summary>
        /// Returning to a screen whose dialog is PlayerInfo redraws it, so values changed on
        /// screens opened on top of it appear on return.
        /// </summary>
        private void OnBack(MainNGUIType last, MainNGUIType now)
        {
            if (now.dialog == DialogType.PlayerInfo)
            {
                SetGuildInfo();
                SetPlayerInfo();
            }
        }

        public void SetGuildInfo()
        {
            if (GameClient.Client.Me.Guild == null)
            {
                goGuildInfo.SetActive(false);
                goNoGuildTip.SetActive(true);
            }
            else
            {
                goGuildInfo.SetActive(true);
                goNoGuildTip.SetActive(false);
                labGuildName.text = GameClient.Client.Me.Guild.Name;
                labGuildID.text = GameClient.Client.Me.Guild.ID.ToString();
            }
        }

        public void SetPlayerInfo()
        {
            icon.SetData(GameClient.Client.Me);
            // Experience is shown as progress within the current level, for example 120 and 500
            // give "120/500".
            labEXP.text = GameClient.Client.Me.Level.NowLevelExp + "/" + GameClient.Client.Me.Level.NowLevelMaxExp;
            labID.text = GameClient.Client.Me.PlayerID.ToString();
            // The three card rows are filled only while the MonthCard function is unlocked;
            // otherwise the parent object of each label is hidden.
            if (GameClient.Client.FuncMgr.GetFunc("MonthCard").Unlocked)
            {
                // Each card shows its remaining days with a day suffix, or a fixed "none" text
                // when RemainDays is zero or below; RemainDays 5 shows "5天".
                labSuperCard.text = GameClient.Client.Me.ExtremeCard.RemainDays > 0 ? GameClient.Client.Me.ExtremeCard.RemainDays + "天" : "无";
                labDayCount.text = GameClient.Client.Me.MonthCard.RemainDays > 0 ? GameClient.Client.Me.MonthCard.RemainDays + "天" : "无";
                labStaminaCount.text = GameClient.Client.Me.StaminaCard.RemainDays > 0 ? GameClient.Client.Me.StaminaCard.RemainDays + "天" : "无";
            }
            else
            {
                labSuperCard.parent.gameObject.SetActive(false);
                labDayCount.parent.gameObject.SetActive(false);
                labStaminaCount.parent.gameObject.SetActive(false);
            }
        }
    }

    public class ShowSystemInfo : MonoBehaviour
    {
        public UILabel labTime;
        public UILabel labNetwork;
        public UIProgressBar barPower;
        public UISprite[] sprWifi;
        public GameObject goWifi;
        /// <summary>
        /// Colour for unlit wifi bars: white at 40% alpha.
        /// </summary>
        private Color lowColor = new Color(1f, 1f, 1f, 0.4f);
        private float updateInterval = 15f;
        /// <summary>
        /// markTime starts equal to updateInterval, so the first Update writes the clock at once
        /// instead of waiting 15 seconds.
        /// </summary>
        private float markTime = 15f;

        private void Start()
        {
            // Any pending repeat is cancelled first so only one SetSystemInfo repeat runs; it
            // fires immediately and then every 3 seconds.
            if (IsInvoking("SetSystemInfo"))
            {
                CancelInvoke("SetSystemInfo");
            }
            InvokeRepeating("SetSystemInfo", 0f, 3f);
        }

        private void Update()
        {
            // Frame time accumulates until the interval is reached; at 60 fps that is about 900
            // frames before the clock label is rewritten.
            if (markTime < updateInterval)
            {
                markTime += Time.deltaTime;
                return;
            }
            markTime = 0f;
            // Uses the first string of the short-time ('t') formats of the client's current time.
            labTime.text = GameClient.Client.System.NowTime.GetDateTimeFormats('t')[0];
        }

        private void SetSystemInfo()
        {
            barPower.value = SDKManager.GetBatteryPower();
            if (SDKManager.IsWifi())
            {
                goWifi.SetActive(true);
                labNetwork.text = string.Empty;
                // Bars with an index below the wifi level are lit; level 2 with four sprites
                // lights bars 0 and 1 and dims 2 and 3.
                for (int i = 0; i < sprWifi.Length; i++)
                {
                    if (i < SDKManager.GetWifiLevel())
                    {
                        sprWifi[i].color = Color.white;
                    }
                    else
                    {
                        sprWifi[i].color = lowColor;
                    }
                }
            }
            else
            {
                // Off wifi, the bar icons are hidden and the network name is shown as text
                // instead.
                goWifi.SetActive(false);
                labNetwork.text = SDKManager.GetNetworkName();
            }
        }
    }

    public class TopBoard : MonoBehaviour
    {
        public UILabel labStamina;
        public UILabel labGold;
        public UILabel labGem;
        public TweenScale scaStamina;
        public TweenScale scaGold;
        public TweenScale scaGem;
        /// <summary>
        /// Last values written to the labels; -1 means nothing has been shown yet.
        /// </summary>
        private int _staminaNowValue;
        private int _staminaMaxValue;
        private int _goldValue;
        private int _gemValue;

        /// <summary>
        /// Caches are reset to -1 before the first draw, so the first values appear without a scale
        /// pulse.
        /// </summary>
        private void Start()
        {
            InitValue();
            UpdateInfo();
        }

        /// <summary>
        /// Values are polled every frame, but labels and tweens change only when a value differs
        /// from its cache.
        /// </summary>
        private void Update()
        {
            UpdateInfo();
        }

        private void InitValue()
        {
            _staminaNowValue = -1;
            _staminaMaxValue = -1;
            _goldValue = -1;
            _gemValue = -1;
            scaStamina.ResetToBeginning();
            scaGold.ResetToBeginning();
            scaGem.ResetToBeginning();
        }

        private void UpdateInfo()
        {
            // Maximum stamina, gold and gem amounts are cast to int before comparison and display.
            UpdateStamina(GameClient.Client.Me.Stamina.NowValue, (int)GameClient.Client.Me.Stamina.MaxValue);
            UpdateGold((int)GameClient.Client.Me.Gold.Amount);
            UpdateGem((int)GameClient.Client.Me.Gem.Amount);
        }

        private void UpdateGold(int value)
        {
            if (value != _goldValue)
            {
                // "#,0" adds group separators with no decimals, so 1234567 shows as "1,234,567" in
                // a culture using commas.
                labGold.text = value.ToString("#,0");
                // The pulse plays only for a change after the first display, not for the first
                // value.
                if (_goldValue != -1)
                {
                    scaGold.ResetToBeginning();
                    scaGold.PlayForward();
                }
                _goldValue = value;
            }
        }

        private void UpdateGem(int value)
        {
            if (value != _gemValue)
            {
                labGem.text = value.ToString("#,0");
                if (_gemValue != -1)
                {
                    scaGem.ResetToBeginning();
                    scaGem.PlayForward();
                }
                _gemValue = value;
            }
        }

        private void UpdateStamina(int value, int max)
        {
            // A change in either current or maximum stamina redraws the label, but only a change
            // in current stamina pulses.
            if (value != _staminaNowValue || max != _staminaMaxValue)
            {
                // Stamina above the cap shows the current value wrapped in green colour tags, for
                // example 130 over 120.
                if (value > max)
                {
                    labStamina.text = UIData.StrColorGreen + value + UIData.StrColorEnd + "/" + max;
                }
                else
                {
                    labStamina.text = value + "/" + max;
                }
                if (value != _staminaNowValue && _staminaNowValue != -1)
                {
                    scaStamina.ResetToBeginning();
                    scaStamina.PlayForward();
                }
                _staminaNowValue = value;
                _staminaMaxValue = max;
            }
        }
    }

    public class TopGoldButton : MonoBehaviour
    {
        /// <summary>
        /// With alchemy unlocked the gold dialog opens; otherwise the function's description is
        /// shown as a tip.
        /// </summary>
        private void OnClick()
        {
            if (GameClient.Client.Alchemy.GetFunc().Unlocked)
            {
                DialogRootController.instance.ShowDialog(DialogType.Gold, false);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(GameClient.Client.Alchemy.GetFunc().Description);
            }
        }
    }

    public class TopRightButton : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it refers to the most recently awoken button; TopRightClose depends on
        /// it.
        /// </summary>
        public static TopRightButton instance;
        public UISprite redPoint;
        public TopRightMenuEffect effectList;
        public GameObject goDarkBG;
        public UITweener tweRotate;
        /// <summary>
        /// True means the menu is open; isAddOnChange records whether IsRedPointShow is subscribed,
        /// so it is added at most once.
        /// </summary>
        private bool isActive = true;
        private bool isAddOnChange;

        /// <summary>
        /// The setter always runs SetValue, even when the value is unchanged, replaying tweens and
        /// effects.
        /// </summary>
        public bool value
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
                SetValue(isActive);
            }
        }

        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            // A null target state makes CheckShow build the state from the controller's current
            // menu and dialog.
            CheckShow(null, null);
            MainNGUIController.Instance.OnShow += CheckShow;
            MainNGUIController.Instance.OnBack += CheckShow;
        }

        /// <summary>
        /// The notification handler is removed here too and the flag cleared, so the next close
        /// subscribes again.
        /// </summary>
        private void OnDisable()
        {
            GameClient.Client.System.NotifyMarkToolBar.OnChange -= IsRedPointShow;
            isAddOnChange = false;
            MainNGUIController.Instance.OnShow -= CheckShow;
            MainNGUIController.Instance.OnBack -= CheckShow;
        }

        public void IsRedPointShow(bool _isShow)
        {
            redPoint.gameObject.SetActive(_isShow);
        }

        private void OnClick()
        {
            value = !value;
        }

        /// <summary>
        /// Opening plays the rotate tween in reverse and closing plays it forward, then the same
        /// state goes to every menu item.
        /// </summary>
        private void SetValue(bool _value)
        {
            if (_value)
            {
                tweRotate.PlayReverse();
            }
            else
            {
                tweRotate.PlayForward();
            }
            effectList.SetMenuEffect(_value ? TopRightButtonEffect.Open : TopRightButtonEffect.Close);
            // The dark backdrop never shows on the Main menu; elsewhere it follows the open state.
            if (MainNGUIController.Instance.CurrentMenuType == MenuType.Main)
            {
                goDarkBG.SetActive(false);
            }
            else
            {
                goDarkBG.SetActive(_value);
            }
            // The red point is transparent while open and visible while closed; IsRedPointShow
            // separately sets whether it is active.
            redPoint.alpha = _value ? 0 : 1;
            // Notifications are followed only while closed, and the flag keeps repeated closes
            // from stacking handlers.
            if (_value)
            {
                GameClient.Client.System.NotifyMarkToolBar.OnChange -= IsRedPointShow;
                isAddOnChange = false;
            }
            else if (!isAddOnChange)
            {
                GameClient.Client.System.NotifyMarkToolBar.OnChange += IsRedPointShow;
                isAddOnChange = true;
            }
        }

        /// <summary>
        /// Matches the OnShow and OnBack handler signature; both arguments may be null when called
        /// directly.
        /// </summary>
        private void CheckShow(MainNGUIType last = null, MainNGUIType now = null)
        {
            if (now == null)
            {
                // Only the current menu and dialog are filled; the other dialog slots are set to
                // None.
                now = new MainNGUIType(MainNGUIController.Instance.CurrentMenuType, MainNGUIController.Instance.CurrentDialogType, DialogType.None, DialogType.None, DialogType.None, DialogType.None);
            }
            // The menu opens only on the Main menu with no dialog shown; any other screen
            // collapses it.
            if (now.dialog == DialogType.None && now.menu == MenuType.Main)
            {
                value = true;
                effectList.SetMenuEffect(TopRightButtonEffect.Open);
            }
            else
            {
                value = false;
                effectList.SetMenuEffect(TopRightButtonEffect.Close);
            }
        }
    }

    public class TopRightClose : MonoBehaviour
    {
        private void OnClick()
        {
            // Collapses the shared top-right button; this needs a TopRightButton to have run Awake
            // first.
            TopRightButton.instance.value = false;
        }
    }

    public class TopRightItemEffect : MonoBehaviour
    {
        public UIWidget widMenu;
        public BoxCollider boxButton;
        public TweenPosition twePos;
        public TweenAlpha tweAlpha;

        /// <summary>
        /// The attribute also lets Awake run from the inspector context menu; unassigned tweens are
        /// taken from the same GameObject.
        /// </summary>
        [ContextMenu("Execute")]
        private void Awake()
        {
            if (twePos == null)
            {
                twePos = gameObject.GetComponent<TweenPosition>();
            }
            if (tweAlpha == null)
            {
                tweAlpha = gameObject.GetComponent<TweenAlpha>();
            }
            tweAlpha.SetOnFinished(new EventDelegate.Callback(OnFinish));
        }

        /// <summary>
        /// The button collider turns on only when the fade ends at or near full alpha, so faded-out
        /// items take no clicks.
        /// </summary>
        private void OnFinish()
        {
            boxButton.enabled = tweAlpha.value >= 0.95f;
        }

        /// <summary>
        /// Open and Close animate between tween ends; InitOpen and InitClose snap straight to the
        /// end state, with the tween's to position as open and its from position as closed.
        /// </summary>
        public void SetNowType(TopRightButtonEffect type)
        {
            switch (type)
            {
                case TopRightButtonEffect.Open:
                    twePos.PlayForward();
                    tweAlpha.PlayForward();
                    break;
                case TopRightButtonEffect.Close:
                    twePos.PlayReverse();
                    tweAlpha.PlayReverse();
                    break;
                case TopRightButtonEffect.InitOpen:
                    transform.localPosition = twePos.to;
                    widMenu.alpha = 1f;
                    boxButton.enabled = true;
                    break;
                case TopRightButtonEffect.InitClose:
                    transform.localPosition = twePos.from;
                    widMenu.alpha = 0f;
                    boxButton.enabled = false;
                    break;
            }
        }
    }

    public class TopRightListButton : MonoBehaviour
    {
        /// <summary>
        /// Selects whether OnClick reads menuType (Menu) or dialogType (Dialog).
        /// </summary>
        public MenuRootType rootType;
        [HeavyDutyInspector.HideConditional("rootType", new int[] { 0 })]
        public MenuType menuType;
        [HeavyDutyInspector.HideConditional("rootType", new int[] { 1 })]
        public DialogType dialogType;
        public UISprite sprButton;

        /// <summary>
        /// Static registry of live buttons, added in Awake and removed in OnDestroy.
        /// </summary>
        private static List<TopRightListButton> topRightList = new List<TopRightListButton>();

        private void Awake()
        {
            topRightList.Add(this);
        }

        private void OnDestroy()
        {
            topRightList.Remove(this);
        }

        private void OnEnable()
        {
        }

        /// <summary>
        /// Each menu type may refuse with its function's description as a tip, or preset shared
        /// UIInfo fields, before the menu opens.
        /// </summary>
        private void OnClick()
        {
            if (rootType == MenuRootType.Menu)
            {
                if (menuType == MenuType.None)
                {
                    DialogRootController.instance.ShowTipDialog("该功能尚未开启");
                    return;
                }
                switch (menuType)
                {
                    case MenuType.Package:
                        // Clears the selected item so the package menu opens with nothing
                        // selected.
                        UIInfo.ShowItemInfo = null;
                        break;
                    case MenuType.Adventure:
                        if (!GameClient.Client.Campaign.GetFunc(GameClient.CampaignType.Normal).Unlocked)
                        {
                            DialogRootController.instance.ShowTipDialog(GameClient.Client.Campaign.GetFunc(GameClient.CampaignType.Normal).Description);
                            return;
                        }
                        break;
                    case MenuType.Arena:
                        if (!GameClient.Client.Arena.GetFunc().Unlocked)
                        {
                            DialogRootController.instance.ShowTipDialog(GameClient.Client.Arena.GetFunc().Description);
                            return;
                        }
                        // Marks the arena enemy list for refresh once the menu opens.
                        UIInfo.CanUpdateEnemy = true;
                        break;
                    case MenuType.NormalStore:
                        if (!GameClient.Client.Shop.GetFunc(GameClient.ShopType.Normal).Unlocked)
                        {
                            DialogRootController.instance.ShowTipDialog(GameClient.Client.Shop.GetFunc(GameClient.ShopType.Normal).Description);
                            return;
                        }
                        UIInfo.ShowShopType = GameClient.ShopType.Normal;
                        break;
                    case MenuType.HeroList:
                        UIInfo.ShowHeroClass = 0;
                        UIInfo.HeroListBarValue = 0f;
                        UIInfo.ShowCharacterToggle = 0;
                        break;
                    case MenuType.Chat:
                        UIInfo.ShowChatWindowIndex = 0;
                        UIInfo.IsAssignPersonalChat = false;
                        UIInfo.ShowChatPlayerInfo = null;
                        break;
                    case MenuType.Enchant:
                        if (!GameClient.Client.RuneStone.GetIntensifyFunc().Unlocked)
                        {
                            DialogRootController.instance.ShowTipDialog(GameClient.Client.RuneStone.GetIntensifyFunc().Description);
                            return;
                        }
                        UIInfo.ShowEnchantHeroInfo = null;
                        UIInfo.ShowEnchantEquipmentInfo = null;
                        break;
                    case MenuType.Friend:
                        // Returns early; the menu opens in OnFriendsInited once the friend list is
                        // initialised.
                        GameClient.Client.Friend.InitMyFriends(true, new Action<bool>(OnFriendsInited));
                        return;
                    case MenuType.Artifact:
                        if (!GameClient.Client.Artifact.GetFunc().Unlocked)
                        {
                            DialogRootController.instance.ShowTipDialog(GameClient.Client.Artifact.GetFunc().Description);
                            return;
                        }
                        // Artifacts need both an unlocked function and at least one owned
                        // artifact.
                        if (GameClient.Client.Artifact.Infos.Count <= 0)
                        {
                            DialogRootController.instance.ShowTipDialog("当前未获得神器，可通过祭坛获取");
                            return;
                        }
                        break;
                }
                // The second ShowMenu argument is true only when the current menu is Task,
                // DailyTask, HeroList or Package.
                bool b = false;
                switch (MainNGUIController.Instance.CurrentMenuType)
                {
                    case MenuType.Task:
                    case MenuType.DailyTask:
                    case MenuType.HeroList:
                    case MenuType.Package:
                        b = true;
                        break;
                }
                MenuRootController.instance.ShowMenu(menuType, b, 1);
            }
            else if (rootType == MenuRootType.Dialog)
            {
                if (dialogType == DialogType.None)
                {
                    DialogRootController.instance.ShowTipDialog("该功能尚未开启");
                    return;
                }
                DialogRootController.instance.ShowDialog(dialogType, false);
            }
        }

        /// <summary>
        /// Greys the button when the target function is locked; None and GuildPVP are always grey
        /// and unlisted types are always white.
        /// </summary>
        private void CheckMenuFunc()
        {
            if (rootType == MenuRootType.Menu)
            {
                if (menuType == MenuType.None)
                {
                    SetUIActive(false);
                    return;
                }
                switch (menuType)
                {
                    case MenuType.NormalStore:
                        SetUIActive(GameClient.Client.Shop.GetFunc(GameClient.ShopType.Normal).Unlocked);
                        break;
                    case MenuType.Adventure:
                        SetUIActive(GameClient.Client.Campaign.GetFunc(GameClient.CampaignType.Normal).Unlocked);
                        break;
                    case MenuType.Arena:
                        SetUIActive(GameClient.Client.Arena.GetFunc().Unlocked);
                        break;
                    case MenuType.Trials:
                        SetUIActive(GameClient.Client.Trial.GetFunc(GameClient.TrialType.Equipment).Unlocked);
                        break;
                    case MenuType.MeleePVP:
                        SetUIActive(GameClient.Client.Melee.GetFunc().Unlocked);
                        break;
                    case MenuType.Enchant:
                        SetUIActive(GameClient.Client.RuneStone.GetIntensifyFunc().Unlocked);
                        break;
                    case MenuType.Guild:
                        SetUIActive(GameClient.Client.Guild.GetFunc().Unlocked);
                        break;
                    case MenuType.Treasure:
                        SetUIActive(GameClient.Client.Trial.GetFunc(GameClient.TrialType.Supply).Unlocked);
                        break;
                    case MenuType.GuildPVP:
                        SetUIActive(false);
                        break;
                    case MenuType.WorldBoss:
                        SetUIActive(GameClient.Client.WorldBoss.GetFunc().Unlocked);
                        break;
                    default:
                        SetUIActive(true);
                        break;
                }
            }
        }

        /// <summary>
        /// Only the sprite colour changes; clicks are still gated by the checks in OnClick.
        /// </summary>
        private void SetUIActive(bool isActive)
        {
            sprButton.color = isActive ? Color.white : UIData.Gray;
        }

        /// <summary>
        /// Opens the friend menu whatever the callback's result, with false as the second ShowMenu
        /// argument.
        /// </summary>
        private void OnFriendsInited(bool ret)
        {
            MenuRootController.instance.ShowMenu(menuType, false, 1);
        }

        public enum MenuRootType
        {
            /// <summary>
            /// These values match the integers given to HideConditional on menuType and dialogType.
            /// </summary>
            Menu = 0,
            Dialog = 1,
        }
    }

    public class TopRightMenuEffect : MonoBehaviour
    {
        public TopRightItemEffect[] buttons;

        /// <summary>
        /// Applies the same effect to every item, in array order.
        /// </summary>
        public void SetMenuEffect(TopRightButtonEffect type)
        {
            foreach (TopRightItemEffect button in buttons)
            {
                button.SetNowType(type);
            }
        }
    }

    public class TrialsBoard : MonoBehaviour
    {
        /// <summary>
        /// Type of the last enabled board; SetListData compares it with this board's type before
        /// OnEnable updates it.
        /// </summary>
        public static GameClient.TrialType NowType;
        public GameClient.TrialType type;
        public TrialsMapItem[] items;
        public TrialsRotateController rotController;

        private void OnEnable()
        {
            // The list is filled before NowType is assigned, so inside SetListData NowType still
            // holds the previously shown type.
            SetListData(GameClient.Client.Trial.GetAllChapters(type));
            NowType = type;
        }

        private void SetListData(List<GameClient.TrialChapter> _list)
        {
            // Items past the chapter count are hidden; chapters past the item count are not shown.
            for (int i = 0; i < items.Length; i++)
            {
                if (i < _list.Count)
                {
                    items[i].SetItemData(_list[i]);
                    items[i].gameObject.SetActive(true);
                    if (_list[i].TodayCanEnter)
                    {
                        // Among chapters enterable today, the board rotates to one when no chapter
                        // is remembered, when the trial type changed, or when it is the remembered
                        // chapter; with nothing remembered and chapters 1 and 2 enterable, both
                        // calls run, 2 last.
                        if (UIInfo.ShowTrialChapter == null || NowType != type || UIInfo.ShowTrialChapter.ID == _list[i].ID)
                        {
                            rotController.ShowItemImmediately(items[i].GetComponent<RotateItem>());
                        }
                    }
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
