/*
 * Turns 3D objects in the main menu background into clickable entrances, one for each
 * EntranceType. Each instance registers itself in a static dictionary by type so that other code
 * can find it through GetEntrance. Update handles only the pressed highlight: a press is raycast
 * through the background camera and lights up the object it hits, and any release clears it. Enter
 * is the action for the entrance. It checks whether the matching client function is unlocked and
 * then either plays a lock sound and shows that function's description, or plays a button sound,
 * sets the UIInfo fields the target needs and opens a menu or dialog.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    /// <summary>
    /// 选择特定关卡的按钮
    /// </summary>
    public class DisplayEntrance : MonoBehaviour
    {
        /// <summary>
        /// Static registry shared by all instances and keyed by entrance type, so it holds at most
        /// one entrance per type.
        /// </summary>
        public static Dictionary<EntranceType, DisplayEntrance> EntranceDict = new Dictionary<EntranceType, DisplayEntrance>();

        public EntranceType type;

        public GameObject goSelected;

        private Ray tempRay;
        private RaycastHit tempRayHit;
        /// <summary>
        /// True between a press that hit this object and the next mouse release; goSelected is
        /// shown for exactly that span.
        /// </summary>
        public bool isSelected;

        /// <summary>
        /// Returns null when no entrance of that type has registered, because TryGetValue leaves
        /// the out value at its default on a miss.
        /// </summary>
        public static DisplayEntrance GetEntrance(EntranceType type)
        {
            DisplayEntrance entrance;

            EntranceDict.TryGetValue(type, out entrance);

            return entrance;
        }

        void Awake()
        {
            isSelected = false;
            goSelected.SetActive(false);

            // When two objects share a type, the one whose Awake runs last replaces the earlier
            // entry.
            if (!EntranceDict.ContainsKey(type))
            {
                EntranceDict.Add(type, this);
            }
            else
            {
                EntranceDict[type] = this;
            }
        }

        void OnDistroy()
        {
            EntranceDict.Remove(type);
        }

        void Update()
        {
            // A new press is only taken while the main menu is current and the pointer is not over
            // NGUI widgets, so clicks on overlaid UI do not also select a background entrance.
            if (MainNGUIController.Instance.CurrentMenuType == MenuType.Main)
            {
                if (!MainNGUICamera.instance.IfTouchUI())
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        // The ray is cast through the camera of the menu background, not the UI
                        // camera, because the entrances are scene objects.
                        tempRay = MenuBackGroundCamera.instance.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                        
                        // Casts up to 1000 units and only against the menuItem layer mask. Every
                        // instance runs this same cast for the same press.
                        if (Physics.Raycast(tempRay, out tempRayHit, 1000, Game.LayerManager.ins.menuItem))
                        {
                            // The hit is matched through its collider's attached Rigidbody, so the
                            // collider has to sit under a Rigidbody on this object for the press
                            // to count.
                            if (tempRayHit.collider.attachedRigidbody.gameObject == gameObject)
                            {
                                goSelected.SetActive(true);
                                isSelected = true;
                            }
                        }
                    }
                }
            }

            // A release is checked whatever menu is open, so the highlight is cleared even if the
            // menu changes while the button is held.
            if (Input.GetMouseButtonUp(0))
            {
                if (isSelected)
                {
                    goSelected.SetActive(false);
                    isSelected = false;
                }
            }
        }


        /// <summary>
        /// Locked functions follow one pattern: play the lock sound, show the function's
        /// Description as a tip, and open nothing. Altar, Mail, Rank and Announcement open without
        /// an unlock check.
        /// </summary>
        public void Enter()
        {
            switch (type)
            {
                case EntranceType.Adventure:
                    if (!GameClient.Client.Campaign.GetFunc(GameClient.CampaignType.Normal).Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Campaign.GetFunc(GameClient.CampaignType.Normal).Description);
                        return;
                    }
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    // Clears any chosen level and selects the Normal chapter type before the
                    // Adventure menu opens.
                    UIInfo.BattleLevel = null;
                    UIInfo.ShowChapterType = GameClient.CampaignType.Normal;
                    BackGroundMovement.instance.HideTipObject();
                    MenuRootController.instance.ShowMenu(MenuType.Adventure);
                    break;
                case EntranceType.Arena:
                    if (!GameClient.Client.Arena.GetFunc().Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Arena.GetFunc().Description);
                        return;
                    }
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    // Set before the Arena menu is shown, so the flag is already raised when that
                    // menu opens.
                    UIInfo.CanUpdateEnemy = true;
                    MenuRootController.instance.ShowMenu(MenuType.Arena);
                    break;
                case EntranceType.Altar:
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    MenuRootController.instance.ShowMenu(MenuType.Altar);
                    break;
                case EntranceType.Guild:
                    if (!GameClient.Client.Guild.GetFunc().Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Guild.GetFunc().Description);
                        return;
                    }
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    // Guild data is fetched asynchronously, so the menu opens only in the callback
                    // and not on this frame.
                    GameClient.Client.Guild.GetMyGuildInfo((state) =>
                    {
                        if (state == GameClient.GuildOperationState.Succ)
                        {
                            // A successful fetch still splits two ways: players already in a guild
                            // go to the guild menu, and others go to the guild entry screen.
                            if (GameClient.Client.Me.Guild != null)
                            {
                                MenuRootController.instance.ShowMenu(MenuType.Guild);
                            }
                            else
                            {
                                MenuRootController.instance.ShowMenu(MenuType.GuildEnter);
                            }
                        }
                        else
                        {
                            // On failure the operation state is handed over to produce the error
                            // message, and no menu is opened.
                            GuildCallBackMsg.ShowCallBack(state);
                        }
                    });

                    break;
                case EntranceType.Trial:
                    if (!GameClient.Client.Trial.GetFunc(GameClient.TrialType.Equipment).Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Trial.GetFunc(GameClient.TrialType.Equipment).Description);
                        return;
                    }
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    MenuRootController.instance.ShowMenu(MenuType.Trials);
                    break;
                case EntranceType.Expedition:
                    // Plays no sound and shows a fixed not-yet-open tip.
                    DialogRootController.instance.ShowTipDialog("该功能尚未开启");
                    break;
                case EntranceType.Mail:
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    DialogRootController.instance.ShowDialog(DialogType.MailList);
                    break;
                case EntranceType.Announcement:
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    // The announcement dialog is opened in the callback whatever the isSuccess
                    // result, so it opens after the query returns even when the query fails.
                    GameClient.Client.Activity.QueryActivity((isSuccess) =>
                    {
                        DialogRootController.instance.ShowDialog(DialogType.Announcement);
                    });
                    break;
                case EntranceType.Melee:
                    if (!GameClient.Client.Melee.GetFunc().Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Melee.GetFunc().Description);
                        return;
                    }
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    MenuRootController.instance.ShowMenu(MenuType.MeleePVP);
                    break;
                case EntranceType.Store:
                    if (!GameClient.Client.Shop.GetFunc(GameClient.ShopType.Normal).Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Shop.GetFunc(GameClient.ShopType.Normal).Description);
                        return;
                    }
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    // The shop type is set to Normal before the store menu opens.
                    UIInfo.ShowShopType = GameClient.ShopType.Normal;
                    MenuRootController.instance.ShowMenu(MenuType.NormalStore);
                    break;
                case EntranceType.Enchant:
                    if (!GameClient.Client.RuneStone.GetIntensifyFunc().Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.RuneStone.GetIntensifyFunc().Description);
                        return;
                    }
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    MenuRootController.instance.ShowMenu(MenuType.Enchant);
                    break;
                case EntranceType.Treasere:
                    if (!GameClient.Client.Trial.GetFunc(GameClient.TrialType.Supply).Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Trial.GetFunc(GameClient.TrialType.Supply).Description);
                        return;
                    }
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    MenuRootController.instance.ShowMenu(MenuType.Treasure);
                    break;
                case EntranceType.Rank:
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    MenuRootController.instance.ShowMenu(MenuType.Ranking);
                    break;
                // This entry is always blocked with a lock sound and a fixed tip, so no unlock
                // check is made.
                case EntranceType.GuildPVP:
                    AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                    DialogRootController.instance.ShowTipDialog("3V3实时公会战暂未开启");
                    break;
                case EntranceType.WorldBoss:
                    if(!GameClient.Client.WorldBoss.GetFunc().Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.WorldBoss.GetFunc().Description);
                        return;
                    }
                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                    // Stores the current world boss field and selects the WorldBoss fight mode
                    // before the menu opens.
                    UIInfo.ShowWorldBossInfo = GameClient.Client.WorldBoss.GetCurrentField();
                    UIInfo.FightClass = FightPrepareClass.WorldBoss;
                    MenuRootController.instance.ShowMenu(MenuType.WorldBoss);
                    break;
                case EntranceType.Conquest:
                    // The function is fetched once into a local, so the unlock check and the
                    // description shown come from the same object.
                    GameClient.SystemFunc conquestFunc = GameClient.Client.Conquest.GetFunc();
                    if (conquestFunc.Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                        UIInfo.FightClass = FightPrepareClass.Conquest;
                        MenuRootController.instance.ShowMenu(MenuType.Conquest);
                    }
                    else
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(conquestFunc.Description);
                    }
                    break;
                case EntranceType.Mercenary:
                    GameClient.SystemFunc mercenaryFunc = GameClient.Client.Mercenary.GetFunc();
                    if (mercenaryFunc.Unlocked)
                    {

                        AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                        // The mercenary board is opened through its own static Show rather than
                        // through the menu controller.
                        MercenaryBoard.Show();
                    }
                    else
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(mercenaryFunc.Description);
                    }
                    break;
                case EntranceType.Glory:
                    GameClient.SystemFunc gloryFunc = GameClient.Client.Glory.GetFunc();
                    if (gloryFunc.Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                        MenuRootController.instance.ShowMenu(MenuType.Glory);
                    }
                    else
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(gloryFunc.Description);
                    }
                    break;
                case EntranceType.Mine:

                    GameClient.SystemFunc mineFunc = GameClient.Client.Mine.GetFunc();
                    if (mineFunc.Unlocked)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                        MenuRootController.instance.ShowMenu(MenuType.Mine);
                    }
                    else
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Show_Lock_Tip, false, AudioState.Play);
                        DialogRootController.instance.ShowTipDialog(mineFunc.Description);
                    }
                    break;
                // Any entrance type without a case, Expedition among them, gets the same silent
                // not-yet-open tip.
                default:
                    DialogRootController.instance.ShowTipDialog("该功能尚未开启");
                    break;
            }
        }
    }
}
