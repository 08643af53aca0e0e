/*
 * Walks every main-scene building's screens forward and then back within one session, checking
 * that each Back or Close returns to the screen under it and, in the end, to the main menu. The
 * ways table drives the walk: the first view of each row opens on tapping the building, and each
 * following pair names a button on the view before and the view that button opens. After each
 * building the test closes the popups the main menu raises on the return, so the next tap starts
 * from a bare main menu.
 */
using Game;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    /// <summary>
    /// The way back: every screen a building opens, and the screens its buttons lead on to, left by their Back or Close.
    /// </summary>
    public partial class CoreTests
    {
        [Fact]
        public void Every_building_s_screen_and_the_screens_it_leads_on_to_are_left_by_their_back_buttons()
        {
            // per building: the view it opens, then pairs of (the button pressed on the view before, the view it opens);
            // Expedition and GuildPVP open no screen (a tip says they are not open yet)
            var ways = new (string building, string[] views)[]
            {
                ("Adventure", new[] { "AdventureBoard", "Right/Levels/Level0", "GameLevelInfoDialog", "Team/ChangeButton", "FightPrepareBoard" }),
                ("Mail", new[] { "MailListDialog" }),
                ("Mercenary", new[] { "MercenaryBoard", "StartButton", "MercenaryTeamBoard" }),
                ("Altar", new[] { "AltarBoard", "Altar0/Icon", "AltarItemListDialog" }),
                ("Melee", new[] { "MeleePVPBoard", "StoreButton", "StoreBoard" }),
                ("Store", new[] { "StoreBoard" }),
                ("Rank", new[] { "RankingBoard" }),
                ("Announcement", new[] { "AnnouncementDialog" }),
                ("WorldBoss", new[] { "WorldBossBoard", "RuleButton", "WorldBossRuleDialog" }),
                ("Trial", new[] { "TrialsBoard", "Maps/Map0", "TrialsMapInfoDialog" }),
                ("Treasere", new[] { "TreasureBoard" }),
                ("Guild", new[] { "GuildEnterBoard", "Create/Icon", "HeadIconDialog" }),
                ("Arena", new[] { "ArenaBoard", "DefenceButton", "FightPrepareBoard" }),
                ("Conquest", new[] { "ConquestBoard", "StoreButton", "StoreBoard" }),
                ("Glory", new[] { "GloryBoard", "LogButton", "GloryLogDialog" }),
                ("Mine", new[] { "MineBoard", "RuleButton", "MineRuleDialog" }),
                ("Enchant", new[] { "EnchantBoard", "Tip", "EnchantHeroDialog" }),
            };
            // The table reads, for Altar: tapping opens AltarBoard, then pressing Altar0/Icon on
            // AltarBoard opens AltarItemListDialog; rows of one view, such as Mail, only open and
            // close that view.
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    game.Server.State.Players["10001"]["Player"]["Level"] = 10;
                    game.Server.State.Players["10001"]["Bag"]["19"] = 100; // energy to send mercenaries
                }
                game.EnterGame();
                // Waits for the menu scene: LayerManager exists and the loading bar is gone, so
                // building taps are received.
                Assert.True(game.RunUntil(() => LayerManager.ins != null && !LoadingBar.instance.gameObject.activeInHierarchy), "menu scene");
                foreach (var (building, views) in ways)
                {
                    Game.Tap(building);
                    // Steps by two over views: views[i] is a view, and views[i - 1] is the button
                    // pressed on views[i - 2] to reach it; for Altar, i = 2 presses Altar0/Icon on
                    // AltarBoard.
                    for (int i = 0; i < views.Length; i += 2)
                    {
                        if (i > 0)
                        {
                            string button = views[i - 1];
                            Transform on = GameObject.Find(views[i - 2]).transform;
                            Assert.True(game.RunUntil(() => on.Find(button).gameObject.activeInHierarchy, 10), building + ": " + button);
                            // The click goes through UICamera.Notify only once the button is
                            // active in the hierarchy.
                            UICamera.Notify(on.Find(button).gameObject, "OnClick", null);
                        }
                        string view = views[i];
                        Assert.True(game.RunUntil(() => GameObject.Find(view) != null, 10), building + " opens " + view);
                    }
                    // Backs out from the last view to the first; under is the view that must still
                    // be there, MainMidTopBoard after the first view. For Altar:
                    // AltarItemListDialog back to AltarBoard, then AltarBoard back to
                    // MainMidTopBoard.
                    for (int i = views.Length - 1; i >= 0; i -= 2)
                    {
                        string view = views[i], under = i > 0 ? views[i - 2] : "MainMidTopBoard";
                        Game.Back(view);
                        Assert.True(game.RunUntil(() => GameObject.Find(view) == null && GameObject.Find(under) != null, 10), building + ": back from " + view);
                    }
                    Assert.Equal(MenuType.Main, MainNGUIController.Instance.CurrentMenuType);
                    // back on the main menu the once-a-session popups (first top-up, activities, sign-in) come one by one
                    while (game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType != DialogType.None, 0.5f))
                        Game.Back(MainNGUIController.Instance.CurrentDialogType + "Dialog");
                }
            }
        }
    }
}
