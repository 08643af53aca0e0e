using BronzeKnight.Host;
using System.Text.Json.Nodes;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    /// <summary>
    /// The helpers marked internal are open to the other test classes of this assembly; the rest
    /// serve only the tests here.
    /// </summary>
    public class HeroTests
    {
        /// <summary>
        /// Hero list rows are children named by hero or card id under this path, as in 1001 or
        /// 100107.
        /// </summary>
        const string HeroList = "UI/Menu/HeroListBoard/Scroll/List";
        const string Board = "UI/Menu/CharacterBoard";

        /// <summary>
        /// GameObject.Find returns only active objects, so null means the named dialog is closed or
        /// not open yet. The name is searched across the whole scene, not under a root.
        /// </summary>
        static GameObject Shown(string name)
        {
            return GameObject.Find(name);
        }

        /// <summary>
        /// Reads a label at a path relative to root. A path that is not there makes transform.Find
        /// return null, and the GetComponent call then throws.
        /// </summary>
        static string Text(GameObject root, string path)
        {
            return root.transform.Find(path).GetComponent<UILabel>().text;
        }

        /// <summary>
        /// Sends NGUI's OnClick to the object at that path, standing in for a tap without moving
        /// the mouse.
        /// </summary>
        static void Press(GameObject root, string path)
        {
            UICamera.Notify(root.transform.Find(path).gameObject, "OnClick", null);
        }

        /// <summary>
        /// The hero list, from the main menu's bottom tab.
        /// </summary>
        internal static void OpenHeroList(Game game)
        {
            Launcher.Press("UI/Menu/BattleBottomBoard/Hero");
            // The board appears over later frames, so the press is followed by a wait.
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard")));
        }

        /// <summary>
        /// A tap on a building of the town, once the town shows.
        /// </summary>
        internal static void TapBuilding(Game game, string building)
        {
            // Makes the same wait that Game.Tap makes, but as an xUnit assertion, so a timeout
            // fails the test as an assertion and not as Game's own exception.
            Assert.True(game.RunUntil(() => BackGroundMovement.instance != null && LoadRootController.instance.CurrentType() == LoadType.None, 10));
            Game.Tap(building);
        }

        /// <summary>
        /// The team screen before the first level, from the town's adventure building.
        /// </summary>
        internal static void OpenFightPrepare(Game game)
        {
            TapBuilding(game, "Adventure");
            // The level list fills after the board opens, and a non-empty title on the first level
            // shows that it has.
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/AdventureBoard") && game.Text("UI/Menu/AdventureBoard/Right/Levels/Level0/Title") != ""));
            Launcher.Press("UI/Menu/AdventureBoard/Right/Levels/Level0");
            // The level dialog is looked for on Panel0, where it stands when it is the only dialog
            // open.
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/GameLevelInfoDialog")));
            Launcher.Press("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton");
            // Hero 1001's slot on the team list shows that the team screen has built its list.
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/FightPrepareBoard/Heros/List/1001")));
        }

        /// <summary>
        /// A tab of the hero screen pressed once its first page (the hero's intro) stands alone: the tab's page shows
        /// and the intro goes.
        /// </summary>
        internal static void PressTab(Game game, string tab, string page)
        {
            // Precondition: the intro page shows alone and the target page is hidden. It is
            // checked first so that a board still building cannot satisfy the assertions that
            // follow.
            Assert.True(game.RunUntil(() => !Launcher.IsShown(Board + "/" + page) && Launcher.IsShown(Board + "/Intro")));
            Launcher.Press(Board + "/Toggles/" + tab);
            // The switch happens within the press, so these are asserted without a wait: the tab's
            // page shows while both the intro and the attribute panels hide.
            Assert.True(Launcher.IsShown(Board + "/" + page));
            Assert.False(Launcher.IsShown(Board + "/Intro"));
            Assert.False(Launcher.IsShown(Board + "/Attribute"));
        }

        /// <summary>
        /// Logs in, opens the hero list and taps the row with that id. It waits for the level label
        /// because the board shows before its data fills in.
        /// </summary>
        static void OpenHero(Game game, string id)
        {
            game.EnterGame();
            OpenHeroList(game);
            Assert.True(game.RunUntil(() => Launcher.IsShown(HeroList + "/" + id)));
            Launcher.Press(HeroList + "/" + id);
            Assert.True(game.RunUntil(() => Launcher.IsShown(Board) && game.Text(Board + "/State/Lv") != ""));
        }

        [Fact]
        public void Hero_list_shows_owned_heroes_first()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenHeroList(game);

                // Waits for at least two rows and for the first hero's name to be filled in.
                Assert.True(game.RunUntil(() => game.Find(HeroList).transform.childCount >= 2 && game.Text(HeroList + "/1001/Infos/Name") != ""));
                Assert.Equal("青铜骑士", game.Text(HeroList + "/1001/Infos/Name"));
                // An owned hero shows its level under Infos/Has, which is 1 at the start.
                Assert.Equal("1", game.Text(HeroList + "/1001/Infos/Has/Level"));
            }
        }

        [Fact]
        public void Hero_details_show_the_hero_tapped_in_the_list()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");

                Assert.Equal(MenuType.Character, MainNGUIController.Instance.CurrentMenuType);
                Assert.Contains("青铜骑士", game.Text(Board + "/State/Name"));
                Assert.Equal("1", game.Text(Board + "/State/Lv"));
                // A new hero at level 1 shows 0 of 100 exp.
                Assert.Equal("0/100", game.Text(Board + "/State/Exp"));
                Assert.Equal("重击", game.Text(Board + "/Skill/Skill0/Name"));

                // held, a talent tells what it gives; let go, the tip goes
                GameObject talent = game.Find(Board + "/Attribute/Talent0");
                // OnPress true and false stand for a finger down and up. The tip exists only while
                // the finger is held.
                UICamera.Notify(talent, "OnPress", true);
                Assert.True(game.RunUntil(() => Shown("TalentInfoTipDialog") != null));
                Assert.Equal("坚韧", Text(Shown("TalentInfoTipDialog"), "Tip/Name"));
                Assert.Equal("每级生命+2%", Text(Shown("TalentInfoTipDialog"), "Tip/Description"));
                UICamera.Notify(talent, "OnPress", false);
                Assert.True(game.RunUntil(() => Shown("TalentInfoTipDialog") == null));
            }
        }

        [Fact]
        public void Hero_details_dialog_lists_stats_stones_skills_and_talents_and_a_stone_opens_its_own()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");

                Launcher.Press(Board + "/Attribute/Details");

                Assert.True(game.RunUntil(() => Shown("HeroInfoDetailsDialog") != null));
                var dialog = Shown("HeroInfoDetailsDialog");
                // The stat text must equal what the client's own hero info builds, so the test
                // follows whatever format the client uses.
                Assert.Equal(UIInfo.ShowHeroInfo.GetAttributeString(), Text(dialog, "Attr"));
                Assert.Equal("Lv.1", Text(dialog, "Hero/Level"));
                Assert.Equal("重击", Text(dialog, "Skills/Skill0/Name"));
                Assert.Equal("Lv.1", Text(dialog, "Skills/Skill0/Amount"));
                Assert.Equal("坚韧", Text(dialog, "Talents/Talent0/Name"));

                // Equip2 is the third rune stone slot in the dialog, and pressing it opens that
                // stone's own dialog.
                Press(dialog, "Equips/Equip2");
                Assert.True(game.RunUntil(() => Shown("EquipmentDialog") != null));
                Assert.Equal("青铜之铠", Text(Shown("EquipmentDialog"), "Info/Name"));
            }
        }

        [Fact]
        public void Talents_of_a_hero_not_summoned_yet_tell_so()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1003");
                // Hero 1003 is locked in the starting data, which the Lock tab's refusal relies
                // on.
                Assert.False(UIInfo.ShowHeroInfo.IsUnlocked);

                Launcher.Press(Board + "/Toggles/Lock");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("该英雄还未被召唤", game.Text("UI/Load/TextTip/Text"));
                // The Lock toggle stays shown after the refusal.
                Assert.True(Launcher.IsShown(Board + "/Toggles/Lock"));
            }
        }

        [Fact]
        public void Hero_story_opens_from_the_details()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");

                Launcher.Press(Board + "/Intro/StoryButton");

                Assert.True(game.RunUntil(() => Shown("TextDialog") != null));
                Assert.Equal("青铜骑士守护青铜大陆百年，从未后退一步。", Text(Shown("TextDialog"), "Text"));
            }
        }

        [Fact]
        public void Hero_review_posts_and_shows_in_the_list()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");
                Launcher.Press(Board + "/Intro/JudgeButton");
                Assert.True(game.RunUntil(() => Shown("HeroJudgeDialog") != null));
                var dialog = Shown("HeroJudgeDialog");
                // The review list starts empty, so the Empty marker shows.
                Assert.True(dialog.transform.Find("Empty").gameObject.activeSelf);

                // Sets the input's value directly instead of typing it in.
                dialog.transform.Find("Input").GetComponent<UIInput>().value = "骑士很强";
                Press(dialog, "Send");

                // After Send, the list holds exactly the new review, with the text that was
                // posted.
                Assert.True(game.RunUntil(() => dialog.transform.Find("Scroll/List").childCount == 1 && Text(dialog, "Scroll/List/HeroJudgeItem/Judgement") == "骑士很强"));
                Assert.Equal("测试玩家", Text(dialog, "Scroll/List/HeroJudgeItem/Nickname"));
                lock (game.Server.State.Sync)
                    Assert.Single(game.Server.State.Root["Judges"]["1001"].AsArray());
            }
        }

        [Fact]
        public void Soul_stone_sources_show_where_to_get_them()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");

                Launcher.Press(Board + "/State/ChipIcon");

                Assert.True(game.RunUntil(() => Shown("GetPlaceDialog") != null));
                var dialog = Shown("GetPlaceDialog");
                Assert.Equal("青铜骑士", Text(dialog, "Name"));
                Assert.True(dialog.transform.Find("Places/Place0").gameObject.activeSelf);
                // Place0 is the first source listed, and it must be active.
                Assert.Equal("精英1-1 巨魔巢穴", Text(dialog, "Places/Place0/LevelName"));
            }
        }

        [Fact]
        public void Exp_potion_levels_the_hero_up()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");
                Launcher.Press(Board + "/Toggles/UpLv");
                Assert.True(game.RunUntil(() => Shown("CharacterLvUpDialog") != null));
                var dialog = Shown("CharacterLvUpDialog");
                // The player starts with 5 exp potions (item 15) in the first slot.
                Assert.Equal("5", Text(dialog, "Potions/Potion0/Amount"));

                // every slot shown holds a potion, and a press on each uses it
                var thrown = Logged(LogType.Exception, () =>
                {
                    // Goes over every child of Potions, however many there are. Exceptions logged
                    // while pressing are collected by Logged and checked after the loop.
                    foreach (Transform potion in dialog.transform.Find("Potions"))
                    {
                        // Each slot's exp text must start with +, so no slot shown is empty.
                        Assert.StartsWith("+", Text(dialog, "Potions/" + potion.name + "/AddExp"));
                        Press(dialog, "Potions/" + potion.name);
                    }
                });

                Assert.Empty(thrown);
                Assert.Equal("2", Text(dialog, "Lv"));
                // Worked through: one potion is used, so 5 becomes 4, and that is enough to take
                // level 1 to 2.
                Assert.Equal("4", Text(dialog, "Potions/Potion0/Amount"));
                // Closes the dialog first; the server's level is then polled until it reads 2,
                // since the write may land a few frames later.
                Game.Back("CharacterLvUpDialog");
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Level"] == 2; }));
                lock (game.Server.State.Sync)
                {
                    // After the level-up the server stores Exp 100 and 4 potions of item 15.
                    Assert.Equal(100, (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Exp"]);
                    Assert.Equal(4, (int)game.Server.State.Players["10001"]["Bag"]["15"]);
                }
            }
        }

        /// <summary>
        /// Reads player 10001's hero node by id; callers take the Sync lock around it.
        /// </summary>
        static JsonNode MyHero(Game game, string id)
        {
            return game.Server.State.Players["10001"]["Hero"][id];
        }

        [Fact]
        public void Talent_upgrade_spends_soul_stones_a_level_a_tap_and_held_until_the_cap()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Rank 3 sets the cap that the held press reaches (Lv.3 below). The 30 stones
                    // of item 1100107 pay for the levels.
                    MyHero(game, "1001")["Rank"] = 3;
                    MyHero(game, "1001")["Rating"] = 7; // a purple knight's talents take his purple soul stones
                    game.Server.State.Players["10001"]["Bag"]["1100107"] = 30;
                }
                OpenHero(game, "1001");
                PressTab(game, "Talent", "TalentPage");
                Assert.False(Launcher.IsShown(Board + "/Skill"));
                GameObject add = game.Find(Board + "/TalentPage/Talent0/Add");

                // One tap raises the talent by one level at once.
                Launcher.Press(Board + "/TalentPage/Talent0/Add");
                Assert.Equal("Lv.1", game.Text(Board + "/TalentPage/Talent0/Level"));

                // held: a level every 1/8 s after 0.3 s, up to the cap of 3 stars, and no more once let go
                UICamera.Notify(add, "OnPress", true);
                // While held, levels keep coming within 2 seconds until Lv.3.
                Assert.True(game.RunUntil(() => game.Text(Board + "/TalentPage/Talent0/Level") == "Lv.3", 2));
                // At the cap, the repeated press brings the refusal tip.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip"), 2));
                Assert.Equal("当前星级天赋已是最高级", game.Text("UI/Load/TextTip/Text"));
                UICamera.Notify(add, "OnPress", false);
                // Hides the tip by hand. If the hold still repeated after release, the tip would
                // show again within the 0.5 s that is checked next.
                game.Find("UI/Load/TextTip").SetActive(false);
                Assert.False(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip"), 0.5f));

                WsClient.Ins.AddAllWait();
                // The server's first talent must reach 3.
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)MyHero(game, "1001")["Talent"][0] == 3; }));
                lock (game.Server.State.Sync)
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["1100107"]);
            }
        }

        [Fact]
        public void Evolve_adds_a_star_when_the_soul_stones_are_in()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    MyHero(game, "1001")["Talent"] = new JsonArray(1, 1, 1);
                OpenHero(game, "1001");
                // the board left and the hero opened again: its red point still follows the evolving
                Assert.True(Launcher.IsShown(Board + "/State/Conjure/RedPoint"));
                // Leaves the board and opens the hero again, so the red point checked as gone
                // after evolving is the one on the rebuilt board.
                Launcher.Press(Board + "/Back");
                Assert.True(game.RunUntil(() => Launcher.IsShown(HeroList + "/1001") && !Launcher.IsShown(Board)));
                Launcher.Press(HeroList + "/1001");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Board)));

                Launcher.Press(Board + "/State/Conjure");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                // The confirm names a cost of 10000 gold, which is all of the starting gold.
                Assert.Equal("进化需要花费10000金币，是否确认继续？", Text(Shown("NoticeDialog"), "Text"));
                Press(Shown("NoticeDialog"), "OKButton");

                Assert.True(game.RunUntil(() => Shown("RankUpDialog") != null));
                // The red point is gone once the hero has evolved.
                Assert.False(Launcher.IsShown(Board + "/State/Conjure/RedPoint"));
                // Star1 is active in the after view, so the hero now shows two stars.
                Assert.True(Shown("RankUpDialog").transform.Find("After/Stars/Star1").gameObject.activeSelf);
                Assert.Equal("2", Text(Shown("RankUpDialog"), "TalentLvAfter"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(2, (int)MyHero(game, "1001")["Rank"]);
                    // Worked through: 10000 − 10000 = 0 gold left, and the server's Rank is now 2.
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                }
            }
        }

        [Fact]
        public void Evolve_without_the_soul_stones_in_shows_the_tip()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");

                Launcher.Press(Board + "/State/Conjure");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                // The starting talents are not enough to evolve, so the press gives only the tip.
                Assert.Equal("灵魂石未注入满，无法进化", game.Text("UI/Load/TextTip/Text"));
            }
        }

        [Fact]
        public void One_key_equip_puts_on_the_rune_stones_in_the_bag()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");
                // With the rune stone in the bag, RatingUp offers to equip everything in one go.
                Assert.Equal("一键装备", game.Text(Board + "/State/RatingUp/Label"));

                Launcher.Press(Board + "/State/RatingUp");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                Press(Shown("NoticeDialog"), "OKButton");

                // Once all stones are on, the label changes to the advance text.
                Assert.True(game.RunUntil(() => game.Text(Board + "/State/RatingUp/Label") == "进阶"));
                lock (game.Server.State.Sync)
                {
                    // Slot 2 holds 0 on the server after equipping, and stone 3003 has left the
                    // bag.
                    Assert.Equal(0, (int)MyHero(game, "1001")["Equip"][2]);
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["3003"]);
                }
            }
        }

        [Fact]
        public void Rating_advance_with_all_rune_stones_on()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    MyHero(game, "1001")["Equip"] = new JsonArray(0, 0, 0, 0, 0, 0);
                OpenHero(game, "1001");

                Launcher.Press(Board + "/State/RatingUp");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                Assert.Equal("进阶需要花费5000金币，是否确认继续？", Text(Shown("NoticeDialog"), "Text"));
                Press(Shown("NoticeDialog"), "OKButton");

                // RatingUpEffect shows once the advance is done.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Board + "/RatingUpEffect")));
                Assert.Equal(2, (int)UIInfo.ShowHeroInfo.Rating);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(2, (int)MyHero(game, "1001")["Rating"]);
                    // Worked through: 10000 − 5000 = 5000 gold, and the rating is 2 on both the
                    // client and the server.
                    Assert.Equal(5000, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                }
            }
        }

        [Fact]
        public void Skill_upgrade_spends_a_skill_point_and_gold()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Level 2 with 100 exp matches the state the exp potion test leaves behind.
                    MyHero(game, "1001")["Level"] = 2;
                    MyHero(game, "1001")["Exp"] = 100;
                }
                OpenHero(game, "1001");
                PressTab(game, "Skill", "Skill");
                Assert.False(Launcher.IsShown(Board + "/TalentPage"));
                // Skill points are full at 10 of 10.
                Assert.Equal("10/10", game.Text(Board + "/Skill/SkillPoint"));

                Launcher.Press(Board + "/Skill/Skill0/Add");

                // The labels update at the press; the server's write is waited for after Back.
                Assert.Equal("Lv.2", game.Text(Board + "/Skill/Skill0/Lv"));
                Assert.Equal("9/10", game.Text(Board + "/Skill/SkillPoint"));
                Launcher.Press(Board + "/Toggles/Intro");
                // Going back to the Intro tab shows both the intro and the attribute panels again
                // and hides the skill page.
                Assert.True(Launcher.IsShown(Board + "/Attribute") && Launcher.IsShown(Board + "/Intro"));
                Assert.False(Launcher.IsShown(Board + "/Skill"));
                Launcher.Press(Board + "/Back");
                // Skill 0 reads level 2 on the server once the board has been left.
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)MyHero(game, "1001")["Skill"][0] == 2; }));
                lock (game.Server.State.Sync)
                {
                    // Worked through: 10000 − 100 = 9900 gold, and 10 − 1 = 9 skill points.
                    Assert.Equal(9900, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                    Assert.Equal(9, (int)game.Server.State.Players["10001"]["SkillPoint"]["Value"]);
                }
            }
        }

        /// <summary>
        /// Logs in, opens the bag from the bottom menu's second page, and waits until the list has
        /// one row per item of every class. It then clicks the rows in order until the selected
        /// item has the given id; if no row matches, the final assertion fails.
        /// </summary>
        static void OpenBag(Game game, string itemID)
        {
            game.EnterGame();
            Launcher.Press("UI/Menu/BattleBottomBoard/Change");
            Launcher.Press("UI/Menu/BattleBottomBoard/Menu/Package");
            Assert.True(game.RunUntil(() => game.Find("UI/Menu/PackageBoard/Scroll/List").transform.childCount == Client.Bag.GetItems(ItemClass.All).Count));
            foreach (Transform item in game.Find("UI/Menu/PackageBoard/Scroll/List").transform)
            {
                // Each click selects the row and sets ShowItemInfo, which is read right after.
                UICamera.Notify(item.gameObject, "OnClick", null);
                if (UIInfo.ShowItemInfo.Data.ID.ToString() == itemID)
                    break;
            }
            Assert.Equal(itemID, UIInfo.ShowItemInfo.Data.ID.ToString());
        }

        [Fact]
        public void Bag_sells_a_rune_stone_for_its_price()
        {
            using (var game = new Game())
            {
                OpenBag(game, "3003");
                Assert.Equal("青铜之铠", game.Text("UI/Menu/PackageBoard/Info/Name"));

                Launcher.Press("UI/Menu/PackageBoard/Info/Sale");
                Assert.True(game.RunUntil(() => Shown("SellDialog") != null));
                // One stone sells for 100.
                Assert.Equal("100", Text(Shown("SellDialog"), "TotalPrice"));
                Press(Shown("SellDialog"), "OK");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("出售成功", game.Text("UI/Load/TextTip/Text"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["3003"]);
                    // Worked through: 10000 + 100 = 10100 gold, and stone 3003 is gone.
                    Assert.Equal(10100, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                }
            }
        }

        [Fact]
        public void Bag_uses_a_stamina_potion()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Stamina"] = new JsonObject { ["Value"] = 10, ["Time"] = GameServer.ServerState.Now };
                OpenBag(game, "16");
                Assert.Equal("使用", game.Text("UI/Menu/PackageBoard/Info/Get/Label"));

                Launcher.Press("UI/Menu/PackageBoard/Info/Get");

                // Worked through: 10 + 60 = 70 stamina, and the bag goes from 2 potions to 1.
                Assert.True(game.RunUntil(() => Client.Me.Stamina.NowValue == 70));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Bag"]["16"]);
            }
        }

        const string Altar = "UI/Menu/AltarBoard";

        /// <summary>
        /// Logs in and taps the altar building in town.
        /// </summary>
        static void OpenAltar(Game game)
        {
            game.EnterGame();
            TapBuilding(game, "Altar");
            Assert.True(game.RunUntil(() => Launcher.IsShown(Altar)));
        }

        [Fact]
        public void Altar_free_call_gives_an_item()
        {
            using (var game = new Game())
            {
                OpenAltar(game);
                Assert.Equal("黄金祭坛", game.Text(Altar + "/Altar0/Title"));
                // The first altar's single call is free.
                Assert.Equal("免费", game.Text(Altar + "/Altar0/Call1/Price"));

                Launcher.Press(Altar + "/Altar0/Call1");

                Assert.True(game.RunUntil(() => Shown("AltarItemDialog") != null && Shown("AltarItemDialog").transform.Find("Down").gameObject.activeSelf));
                Assert.Equal("经验药水", Shown("AltarItemDialog").transform.Find("Items").GetChild(0).Find("Name").GetComponent<UILabel>().text);
                lock (game.Server.State.Sync)
                {
                    // Worked through: the free call's exp potion lifts item 15 from 5 to 6, and
                    // today's free calls on altar 1 count 1.
                    Assert.Equal(6, (int)game.Server.State.Players["10001"]["Bag"]["15"]);
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["AltarFree"]["1"]);
                }
            }
        }

        [Fact]
        public void Altar_call_x1_pays_gems_once_the_free_call_is_used()
        {
            using (var game = new Game())
            {
                // Altar 2's next free call is put an hour ahead, so its single call is priced in
                // gems.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["AltarNextFree"] = new JsonObject { ["2"] = GameServer.ServerState.Now + 3600 };
                OpenAltar(game);
                Assert.Equal("280", game.Text(Altar + "/Altar1/Call1/Price"));

                Launcher.Press(Altar + "/Altar1/Call1");

                Assert.True(game.RunUntil(() => Shown("AltarItemDialog") != null && Shown("AltarItemDialog").transform.Find("Down").gameObject.activeSelf));
                Assert.Equal("金条", Shown("AltarItemDialog").transform.Find("Items").GetChild(0).Find("Name").GetComponent<UILabel>().text);
                // Worked through: 500 − 280 = 220 gems, and one gold bar (item 12) arrives.
                Assert.Equal(220, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Bag"]["12"]);
            }
        }

        [Fact]
        public void Altar_call_x10_without_the_gold_offers_alchemy()
        {
            using (var game = new Game())
            {
                OpenAltar(game);

                // Ten calls on the first altar cost more than the starting 10000 gold.
                Launcher.Press(Altar + "/Altar0/Call10");

                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                Assert.Equal("金币不足，是否使用炼金术？", Text(Shown("NoticeDialog"), "Text"));
                // Nothing has been spent, so gold is still 10000.
                lock (game.Server.State.Sync)
                    Assert.Equal(10000, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
            }
        }

        [Fact]
        public void Enchant_feeds_a_rune_stone_to_an_equipped_one()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                const string Enchant = "UI/Menu/EnchantBoard";
                TapBuilding(game, "Enchant");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Enchant)));
                // No hero has been chosen yet.
                Assert.Equal("选择英雄", game.Text(Enchant + "/Hero/Button"));
                Launcher.Press(Enchant + "/Tip");
                // The hero dialog lists two heroes, and the first one, the knight, is chosen.
                Assert.True(game.RunUntil(() => Shown("EnchantHeroDialog") != null && Shown("EnchantHeroDialog").transform.Find("Scroll/List").childCount == 2));
                UICamera.Notify(Shown("EnchantHeroDialog").transform.Find("Scroll/List").GetChild(0).gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => Shown("EnchantHeroDialog") == null));
                Assert.StartsWith("青铜骑士", game.Text(Enchant + "/Hero/Name"));

                // Item0 is the sword slot. The list of stones to feed fills after the slot is
                // chosen.
                Launcher.Press(Enchant + "/Equipment/Item0");
                Assert.Equal("青铜之剑", game.Text(Enchant + "/InfoText/Name"));
                Assert.True(game.RunUntil(() => Launcher.IsShown(Enchant + "/ItemList/Scroll/List/EnchantListItem")));
                Launcher.Press(Enchant + "/ItemList/Scroll/List/EnchantListItem");
                // One of the one stone is now selected.
                Assert.Equal("1/1", game.Text(Enchant + "/ItemList/Scroll/List/EnchantListItem/Amount"));
                Launcher.Press(Enchant + "/ItemList/Pos/EnchantButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("装备强化成功！", game.Text("UI/Load/TextTip/Text"));
                lock (game.Server.State.Sync)
                {
                    // Worked through: equip 0 holds 50 after being fed stone 3003, and gold falls
                    // 10000 − 10 = 9990.
                    Assert.Equal(50, (int)MyHero(game, "1001")["Equip"][0]);
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["3003"]);
                    Assert.Equal(9990, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                }
            }
        }

        [Fact]
        public void Buying_skill_points_pays_gems()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["SkillPoint"] = new JsonObject { ["Value"] = 0, ["Time"] = GameServer.ServerState.Now };
                OpenHero(game, "1001");
                PressTab(game, "Skill", "Skill");
                Assert.True(Launcher.IsShown(Board + "/Skill/BuyPoint"));

                Launcher.Press(Board + "/Skill/BuyPoint");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                // The confirm names 20 gems for 10 points and 0 purchases so far today.
                Assert.Equal("您没有足够的技能点。\n购买10点技能点需要花费 20 钻石\n是否购买？（今日已购买0次）", Text(Shown("NoticeDialog"), "Text"));
                Press(Shown("NoticeDialog"), "OKButton");

                Assert.True(game.RunUntil(() => game.Text(Board + "/Skill/SkillPoint") == "10/10"));
                // Worked through: 500 − 20 = 480 gems, and the day's purchase count is 1.
                Assert.Equal(480, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["BuySkillPoint"]);
            }
        }

        [Fact]
        public void Bag_fuses_fragments_into_a_rune_stone()
        {
            using (var game = new Game())
            {
                // Ten fragments of item 3102 go into the bag.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Bag"]["3102"] = 10;
                OpenBag(game, "3102");
                Assert.Equal("合成", game.Text("UI/Menu/PackageBoard/Info/Get/Label"));

                Launcher.Press("UI/Menu/PackageBoard/Info/Get");
                Assert.True(game.RunUntil(() => Shown("FragFuseDialog") != null));
                Assert.Equal("合成青铜之盔", Text(Shown("FragFuseDialog"), "Title"));
                Press(Shown("FragFuseDialog"), "OK");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("合成成功", game.Text("UI/Load/TextTip/Text"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Bag"]["3002"]);
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["3102"]);
                    // Worked through: 10 fragments of 3102 become one stone 3002 for 100 gold, so
                    // gold is 10000 − 100 = 9900.
                    Assert.Equal(9900, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                }
            }
        }

        [Fact]
        public void Artifact_board_activates_the_chosen_artifact()
        {
            using (var game = new Game())
            {
                // Two artifacts, with the first set as the active one.
                OpenArtifacts(game, "[{\"ID\":1,\"Index\":0,\"Level\":1,\"Exp\":0,\"MainSkill\":9101,\"Skill\":[1,2,3]},{\"ID\":2,\"Index\":0,\"Level\":1,\"Exp\":0,\"MainSkill\":9102,\"Skill\":[1,2,3]}]");
                Assert.True(game.RunUntil(() => game.Find(Artifact + "/Scroll/List").transform.childCount == 2));
                // transform.Find by name takes the first row of that name.
                Launcher.Press(Artifact + "/Scroll/List/ArtifactBoardSelectItem");
                string name = game.Text(Artifact + "/txtArtifactName");
                // The row picked is not the active artifact, so its tag stays hidden until
                // SetMain.
                Assert.False(Launcher.IsShown(Artifact + "/ActiveTag"));

                Launcher.Press(Artifact + "/SetMain");

                Assert.True(game.RunUntil(() => Launcher.IsShown(Artifact + "/ActiveTag")));
                // The client's active artifact is the one picked, and the server's Player.Artifact
                // carries its id.
                Assert.Equal(name, Client.Me.Artifact.Data.Name);
                lock (game.Server.State.Sync)
                    Assert.Equal(Client.Me.Artifact.Data.ID, (int)game.Server.State.Players["10001"]["Player"]["Artifact"]["ID"]);
            }
        }

        /// <summary>What the game logs of that kind while the steps run.</summary>
        internal static System.Collections.Generic.List<string> Logged(LogType type, System.Action steps)
        {
            // Collects the text of each log message of the given type while steps runs; messages
            // of other types are ignored.
            var logged = new System.Collections.Generic.List<string>();
            Application.LogCallback log = (text, stack, t) =>
            {
                if (t == type)
                    logged.Add(text);
            };
            Application.logMessageReceived += log;
            try
            {
                steps();
            }
            finally
            {
                // The handler is removed in finally, so an assertion failing inside steps still
                // leaves nothing subscribed for later tests.
                Application.logMessageReceived -= log;
            }
            return logged;
        }

        /// <summary>
        /// The reveal of a summoned hero: the altar's light, then the hero's model strikes its pose (idle1) and stands
        /// again, and its OK leads on.
        /// </summary>
        internal static void Reveal(Game game, string name, string model)
        {
            // Waits for the board to show this hero's name before checking the menu and the model.
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GetHeroBoard/Show") && game.Text("UI/Menu/GetHeroBoard/Name") == name));
            Assert.Equal(MenuType.GetHero, MainNGUIController.Instance.CurrentMenuType);
            // The first child of HeroPos is the model, named after its prefab clone.
            Transform hero = game.Find("UI/Menu/GetHeroBoard/Altar/HeroPos").transform.GetChild(0);
            Assert.Equal(model, hero.name);
            Animator animator = hero.GetComponent<Animator>();
            // Waits for the idle1 pose and then for idle0, each in turn, before pressing OK.
            Assert.True(game.RunUntil(() => animator.GetCurrentAnimatorStateInfo(0).IsName("idle1"), 10));
            Assert.True(game.RunUntil(() => animator.GetCurrentAnimatorStateInfo(0).IsName("idle0")));
            Launcher.Press("UI/Menu/GetHeroBoard/Show/OK");
        }

        static void Summon(Game game, string item, string question)
        {
            // Waits for the hero list menu with this row shown. The row's chip text marks it as
            // ready to summon.
            Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.HeroList && Launcher.IsShown(HeroList + "/" + item)));
            Assert.Equal("可召唤", game.Text(HeroList + "/" + item + "/Infos/Chip/Text"));
            Launcher.Press(HeroList + "/" + item);
            Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
            // The confirm's question carries the price and the hero's name.
            Assert.Equal(question, Text(Shown("NoticeDialog"), "Text"));
            Press(Shown("NoticeDialog"), "OKButton");
        }

        [Fact]
        public void Summons_from_soul_stones_show_their_reveals_one_after_another_and_a_purple_card_takes_its_own_stones()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    var bag = game.Server.State.Players["10001"]["Bag"];
                    bag["11003"] = 30;
                    bag["1100107"] = 10;
                    bag["1100211"] = 10;
                    // Worked through: 20000 + 5000 + 5000 = 30000 of the 35000 gold is spent,
                    // leaving 5000.
                    bag["1"] = 35000;
                }
                game.EnterGame();
                OpenHeroList(game);

                // All three summons run inside Logged, so any exception logged during the reveals
                // fails the test afterwards.
                var thrown = Logged(LogType.Exception, () =>
                {
                    Summon(game, "1003", "花费20000金币召唤英雄：火焰法师？");
                    Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GetHeroBoard/Show")));
                    Assert.StartsWith("恭喜召唤出英雄“火焰法师”，并获得灵魂石30个", game.Text("UI/Menu/GetHeroBoard/Show/Tip"));
                    Reveal(game, "火焰法师", "Mage(Clone)");
                    // The mage's row now shows as owned.
                    Assert.True(game.RunUntil(() => Launcher.IsShown(HeroList + "/1003/Infos/Has")));

                    // the purple knight card and the orange ranger card, each of its own soul stones, which the reward joins
                    Summon(game, "100107", "花费5000金币召唤英雄：青铜骑士？");
                    Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GetHeroBoard/Show")));
                    Assert.StartsWith("恭喜召唤出英雄“青铜骑士”，并获得灵魂石10个", game.Text("UI/Menu/GetHeroBoard/Show/Tip"));
                    Reveal(game, "青铜骑士", "Knight(Clone)");
                    // The ranger card's tip is not checked; its reveal follows straight on.
                    Summon(game, "100211", "花费5000金币召唤英雄：游侠？");
                    Reveal(game, "游侠", "Ranger(Clone)");
                    Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.HeroList));
                });

                Assert.Empty(thrown);
                // The purple card raises the knight to rating 7.
                Assert.Equal(7, (int)Client.Me.GetMyHero(1001).Rating);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(2, (int)MyHero(game, "1003")["Rank"]);
                    Assert.Equal(7, (int)MyHero(game, "1001")["Rating"]);
                    // The orange card raises the ranger to rating 11.
                    Assert.Equal(11, (int)MyHero(game, "1002")["Rating"]);
                    var bag = game.Server.State.Players["10001"]["Bag"];
                    // Each soul stone count ends where it began, at 30, 10 and 10, the counts that
                    // the reveal tips announce.
                    Assert.Equal(30, (int)bag["11003"]);
                    Assert.Equal(10, (int)bag["1100107"]);
                    Assert.Equal(10, (int)bag["1100211"]);
                    Assert.Equal(5000, (int)bag["1"]);
                }
            }
        }

        /// <summary>
        /// Gives the player hero 1003 by deep-cloning 1002's node, since a JSON node can have only
        /// one parent, and then renumbering the clone. All three heroes get the given rank, and
        /// item 11003 is removed from the bag.
        /// </summary>
        static void GatherTheComboHeroes(Game game, int rank)
        {
            lock (game.Server.State.Sync)
            {
                var heroes = game.Server.State.Players["10001"]["Hero"];
                heroes["1003"] = MyHero(game, "1002").DeepClone();
                heroes["1003"]["ID"] = 1003;
                foreach (var id in new[] { "1001", "1002", "1003" })
                    heroes[id]["Rank"] = rank;
                game.Server.State.Players["10001"]["Bag"].AsObject().Remove("11003");
            }
        }

        const string Combo = "UI/Menu/ComboSkillBoard";

        [Fact]
        public void Combo_skill_upgrades_with_soul_stones()
        {
            using (var game = new Game())
            {
                GatherTheComboHeroes(game, 2);
                lock (game.Server.State.Sync) // the knight's purple soul stones count as his own too
                {
                    // Removes the knight's own stones (11001), which leaves the 5 purple ones as
                    // the only material.
                    game.Server.State.Players["10001"]["Bag"].AsObject().Remove("11001");
                    game.Server.State.Players["10001"]["Bag"]["1100107"] = 5;
                }
                OpenHero(game, "1001");
                // The combo skill starts at Lv.1.
                Assert.Equal("Lv.1", game.Text(Board + "/Intro/Story/Combo0/Lv"));

                Launcher.Press(Board + "/Intro/Story/Combo0/Upgrade");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Combo + "/ItemList/Scroll/List/ComboSkillListItem")));
                Assert.Equal("三英合击", game.Text(Combo + "/Skill/Name"));
                // No material has been picked yet.
                Assert.Equal("未添加材料", game.Text(Combo + "/ItemList/Tip"));
                Launcher.Press(Combo + "/ItemList/Scroll/List/ComboSkillListItem");
                // Worked through: 1 of the 5 stones is picked, which costs 1000 gold.
                Assert.Equal("1/5", game.Text(Combo + "/ItemList/Scroll/List/ComboSkillListItem/Amount"));
                Assert.Equal("1000", game.Text(Combo + "/ItemList/Gold"));
                Launcher.Press(Combo + "/ItemList/Upgrade");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("团队技能升级成功！", game.Text("UI/Load/TextTip/Text"));
                Assert.Equal("Lv.2", game.Text(Combo + "/Skill/Level"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(2, (int)game.Server.State.Players["10001"]["ComboSkill"]["1"]["Level"]);
                    Assert.Equal(4, (int)game.Server.State.Players["10001"]["Bag"]["1100107"]);
                    // Worked through: 5 − 1 = 4 stones and 10000 − 1000 = 9000 gold, with the
                    // combo at level 2 on the server.
                    Assert.Equal(9000, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                }
            }
        }

        [Fact]
        public void Combo_skill_stays_at_the_level_the_heroes_stars_allow()
        {
            using (var game = new Game())
            {
                // Rank 1 for all three heroes is too low for Lv.2.
                GatherTheComboHeroes(game, 1);
                OpenHero(game, "1001");
                Launcher.Press(Board + "/Intro/Story/Combo0/Upgrade");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Combo + "/ItemList/Scroll/List/ComboSkillListItem")));

                // The list's tip names the star requirement before anything is pressed.
                Assert.StartsWith("解锁Lv.2需要组合英雄全部达到", game.Text(Combo + "/ItemList/Tip"));

                Launcher.Press(Combo + "/ItemList/Scroll/List/ComboSkillListItem");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.StartsWith("解锁Lv.2需要组合英雄全部达到", game.Text("UI/Load/TextTip/Text"));
                // The press is refused, so the row keeps its plain count and does not show a
                // picked-of-total pair.
                Assert.Equal("5", game.Text(Combo + "/ItemList/Scroll/List/ComboSkillListItem/Amount"));
            }
        }

        const string Artifact = "UI/Menu/ArtifactBoard";

        /// <summary>
        /// Replaces the player's artifacts with the given JSON and makes the first one active
        /// through a deep clone, since a node attached to one parent cannot be added to another. It
        /// then logs in and goes through the team screen to the artifact board.
        /// </summary>
        static void OpenArtifacts(Game game, string artifacts)
        {
            lock (game.Server.State.Sync)
            {
                var player = game.Server.State.Players["10001"];
                player["Artifacts"] = JsonNode.Parse(artifacts);
                // the first is the active one: the team screen shows it, the way to the artifact board
                player["Player"]["Artifact"] = player["Artifacts"][0].DeepClone();
            }
            game.EnterGame();
            OpenFightPrepare(game);
            Launcher.Press("UI/Menu/FightPrepareBoard/Artifact");
            // A filled artifact name shows that the board has its data.
            Assert.True(game.RunUntil(() => Launcher.IsShown(Artifact) && game.Text(Artifact + "/txtArtifactName") != ""));
        }

        /// <summary>
        /// Reads an artifact by index; callers take the Sync lock around it.
        /// </summary>
        static JsonNode MyArtifact(Game game, int index)
        {
            return game.Server.State.Players["10001"]["Artifacts"][index];
        }

        [Fact]
        public void Artifact_forge_feeds_another_artifact_as_exp()
        {
            using (var game = new Game())
            {
                OpenArtifacts(game, MyArtifacts);
                // The main artifact starts at 0 of 200 exp.
                Assert.Equal("0/200", game.Text(Artifact + "/txtNowExp"));

                Launcher.Press(Artifact + "/Intensify");
                Assert.True(game.RunUntil(() => Shown("ArtifactIntensifierDialog") != null));
                var dialog = Shown("ArtifactIntensifierDialog");
                // The only other artifact is the one row there is to feed.
                Assert.True(game.RunUntil(() => dialog.transform.Find("Scroll/List").childCount == 1));
                Press(dialog, "Scroll/List/ArtifactBoardEatItem");
                // Worked through: feeding artifact 3 shows 100 of 200.
                Assert.Equal("100/200", Text(dialog, "Progress"));
                Press(dialog, "Intensify");

                Assert.True(game.RunUntil(() => game.Text(Artifact + "/txtNowExp") == "100/200"));
                lock (game.Server.State.Sync)
                {
                    Assert.Single(game.Server.State.Players["10001"]["Artifacts"].AsArray());
                    Assert.Equal(100, (int)MyArtifact(game, 0)["Exp"]);
                    // The artifact fed in is gone, leaving one, with exp 100 and gold at 10000 −
                    // 1000 = 9000.
                    Assert.Equal(9000, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                }
            }
        }

        /// <summary>
        /// Artifact 1 is active at level 1 with talents 1, 2 and 3; artifact 3 at level 0 has none
        /// and serves as forge material. Tests edit this string with Replace, and each pattern they
        /// use matches only in the first artifact.
        /// </summary>
        const string MyArtifacts = "[{\"ID\":1,\"Index\":0,\"Level\":1,\"Exp\":0,\"MainSkill\":9101,\"Skill\":[1,2,3]},{\"ID\":3,\"Index\":0,\"Level\":0,\"Exp\":0,\"MainSkill\":9101,\"Skill\":[]}]";

        [Fact]
        public void Artifact_talents_reroll_all_but_the_locked_one()
        {
            using (var game = new Game())
            {
                // One talent lock, item 27.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Bag"]["27"] = 1;
                OpenArtifacts(game, MyArtifacts);
                Assert.Equal("神器·守护", game.Text(Artifact + "/Talents/Talent1/Name"));

                // Talent 0 is locked before the reroll.
                Launcher.Press(Artifact + "/Talents/Talent0/LockButton");
                Launcher.Press(Artifact + "/ResetSkill");
                Assert.True(game.RunUntil(() => Shown("ResetTalentNoticeDialog") != null));
                var dialog = Shown("ResetTalentNoticeDialog");
                Assert.Equal("神器·守护", Text(dialog, "Talents/Talent0/Name"));
                // The dialog shows one talent name and hides its second slot.
                Assert.False(dialog.transform.Find("Talents/Talent1").gameObject.activeSelf);
                Assert.Equal("20", Text(dialog, "Cost"));
                Press(dialog, "OK");

                Assert.True(game.RunUntil(() => game.Text(Artifact + "/Talents/Talent1/Name") == "神器·锋锐"));
                Assert.Equal("神器·锋锐", game.Text(Artifact + "/Talents/Talent0/Name"));
                lock (game.Server.State.Sync)
                {
                    // Worked through: the talents go from [1,2,3] to [1,1,3], gems from 500 − 20 =
                    // 480, and locks from 1 to 0.
                    Assert.Equal("[1,1,3]", MyArtifact(game, 0)["Skill"].ToJsonString());
                    Assert.Equal(480, (int)game.Server.State.Players["10001"]["Bag"]["2"]);
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["27"]);
                }
            }
        }

        [Fact]
        public void Artifact_breach_raises_the_level_once_the_exp_is_full()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // One of each breach material, items 28 and 2901.
                    game.Server.State.Players["10001"]["Bag"]["28"] = 1;
                    game.Server.State.Players["10001"]["Bag"]["2901"] = 1;
                }
                // The pattern matches only the first artifact, whose talents start with 1, and
                // sets its exp to 200. That fills it at 200 of 200, so Intensify opens the breach
                // dialog instead of the forge.
                OpenArtifacts(game, MyArtifacts.Replace("\"Exp\":0,\"MainSkill\":9101,\"Skill\":[1", "\"Exp\":200,\"MainSkill\":9101,\"Skill\":[1"));
                Assert.Equal("200/200", game.Text(Artifact + "/txtNowExp"));

                Launcher.Press(Artifact + "/Intensify");
                Assert.True(game.RunUntil(() => Shown("ArtifactBreachDialog") != null && Text(Shown("ArtifactBreachDialog"), "Probability") != ""));
                var dialog = Shown("ArtifactBreachDialog");
                // The base chance is 80%, and the breach leads to level 2.
                Assert.Equal("80%", Text(dialog, "Probability"));
                Assert.Equal("Lv.2", Text(dialog, "AfterLevel"));
                // every ticket slot holds a ticket; a press on each takes one that the player has, up to what they have
                var thrown = Logged(LogType.Exception, () =>
                {
                    // Each slot is pressed twice. With one of each ticket in the bag, the second
                    // press cannot take more than the bag holds.
                    foreach (Transform ticket in dialog.transform.Find("Tickets"))
                    {
                        Assert.EndsWith("神临丹", Text(dialog, "Tickets/" + ticket.name + "/Icon/Name"));
                        Press(dialog, "Tickets/" + ticket.name);
                        Press(dialog, "Tickets/" + ticket.name);
                    }
                    // Worked through: the two tickets lift 80% to 90%, and UseTicket then reads 2
                    // of 3.
                    Assert.True(game.RunUntil(() => Text(dialog, "Probability") == "90%"));
                });
                Assert.Empty(thrown);
                Assert.Equal("2/3", Text(dialog, "UseTicket"));
                Press(dialog, "Breach");

                Assert.True(game.RunUntil(() => Shown("ArtifactResultDialog") != null));
                // The title sprite is the success one.
                Assert.Equal("Text_Breach_Success", Shown("ArtifactResultDialog").transform.Find("Title").GetComponent<UISprite>().spriteName);
                Assert.Equal("Lv.2", game.Text(Artifact + "/txtLevel"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(2, (int)MyArtifact(game, 0)["Level"]);
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["28"]);
                    // Both tickets have been spent.
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["2901"]);
                }

                // the artifact ranking shows the main artifact at its new level
                UICamera.Notify(Shown("ArtifactResultDialog"), "OnClick", null);
                // back from the artifact board, the team screen, the level's dialog and the adventure board to the town
                foreach (var back in new[] { Artifact + "/Back", "UI/Menu/FightPrepareBoard/Back", "UI/Dialog/Panel0/GameLevelInfoDialog/Close", "UI/Menu/AdventureBoard/Back" })
                {
                    // Each way back is waited for before it is pressed, with its path as the
                    // failure message.
                    Assert.True(game.RunUntil(() => Launcher.IsShown(back)), back);
                    Launcher.Press(back);
                }
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Main));
                // Ranking rows come from another test class's helper, and the first row shows the
                // new level.
                var rows = ModesTests.OpenRanking<ArtifactRankingItem>(game, "Artifact", 1);
                Assert.Equal("Lv.2", rows[0].ArtifactIcon.labLevel.text);
            }
        }

        [Fact]
        public void Artifact_talent_lock_without_locks_offers_to_buy_one()
        {
            using (var game = new Game())
            {
                OpenArtifacts(game, MyArtifacts);
                // There are no locks, so the count reads x0.
                Assert.Equal("x0", game.Text(Artifact + "/txtTaltentLockNum"));

                Launcher.Press(Artifact + "/Talents/Talent0/LockButton");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                Assert.Equal("当前天赋锁不足，是否购买天赋锁？", Text(Shown("NoticeDialog"), "Text"));
                Press(Shown("NoticeDialog"), "OKButton");
                Assert.True(game.RunUntil(() => Shown("ArtifactBuyLockDialog") != null));
                Assert.Equal("50", Text(Shown("ArtifactBuyLockDialog"), "TotalPrice"));
                Press(Shown("ArtifactBuyLockDialog"), "Buy");

                Assert.True(game.RunUntil(() => game.Text(Artifact + "/txtTaltentLockNum") == "x1"));
                // Worked through: 500 − 50 = 450 gems, and one lock is now in the bag.
                Assert.Equal(450, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Bag"]["27"]);
            }
        }

        [Fact]
        public void Artifact_rules_and_the_talent_lock_shop_open_from_the_board()
        {
            using (var game = new Game())
            {
                OpenArtifacts(game, MyArtifacts);

                Launcher.Press(Artifact + "/Rule");
                Assert.True(game.RunUntil(() => Shown("ArtifactRuleDialog") != null));
                // The rule dialog closes through its Back or Close child.
                Game.Back("ArtifactRuleDialog");
                Assert.True(game.RunUntil(() => Shown("ArtifactRuleDialog") == null));

                Launcher.Press(Artifact + "/txtTaltentLockNum/Add");
                Assert.True(game.RunUntil(() => Shown("ArtifactBuyLockDialog") != null));
                Assert.Equal("50", Text(Shown("ArtifactBuyLockDialog"), "TotalPrice"));
            }
        }

        const string LimitHero = "UI/Menu/LimitHeroBoard";

        /// <summary>
        /// Writes the LimitHero event relative to now: shown since 100 s ago and starting startIn
        /// seconds from now, 100 s ago by default. Version is startIn + 1000, which is 900 by
        /// default. One call costs 100 and ten cost 900, the pool gives 5 of item 11003, and a call
        /// scores 10.
        /// </summary>
        static void OpenLimitHero(Game game, long startIn = -100)
        {
            long now = GameServer.ServerState.Now;
            lock (game.Server.State.Sync)
                game.Server.State.Root["LimitHero"] = JsonNode.Parse("{\"ID\":1,\"Version\":" + (startIn + 1000) + ",\"ShowTimeBegin\":" + (now - 100) + ",\"ShowTimeEnd\":0,\"StartTime\":" + (now + startIn)
                    + ",\"EndTime\":0,\"OnceCost\":100,\"TenCost\":900,\"RankReward\":[[\"第1名\",\"钻石x100\"]],"
                    + "\"Rewards\":[{\"ID\":1,\"Score\":10,\"Sprite\":1,\"Items\":[[2,50]]}],\"Pool\":[[11003,5]],\"CallScore\":10}");
            game.EnterGame();
            Launcher.Press("UI/Menu/MainMidTopBoard/LimitHero");
            // A filled gem count shows that the board has its data.
            Assert.True(game.RunUntil(() => Launcher.IsShown(LimitHero) && game.Text(LimitHero + "/GemCount") != ""));
        }

        [Fact]
        public void Limited_hero_call_pays_gems_and_scores()
        {
            using (var game = new Game())
            {
                OpenLimitHero(game);
                Assert.Equal("100", game.Text(LimitHero + "/BuyOne/Cost"));

                Launcher.Press(LimitHero + "/BuyOne");

                Assert.True(game.RunUntil(() => Shown("LimitHrShowDialog") != null && Shown("LimitHrShowDialog").transform.Find("Down").gameObject.activeSelf));
                Assert.Equal("火焰法师灵魂石", Shown("LimitHrShowDialog").transform.Find("Items").GetChild(0).Find("Name").GetComponent<UILabel>().text);
                // Worked through: 500 − 100 = 400 gems.
                Assert.Equal("400", game.Text(LimitHero + "/GemCount"));
                // EndTime 0 shows the event as permanent.
                Assert.Equal("永久活动", game.Text(LimitHero + "/LeftTime/Desc"));
                // One call's 10 points put the player first in the ranking.
                Assert.True(game.RunUntil(() => game.Text(LimitHero + "/Rank/MyRank") == "1"));
                Assert.Equal("测试玩家", game.Text(LimitHero + "/Rank/Scroll/List/LimitHrRankItem/Name"));
                lock (game.Server.State.Sync)
                {
                    // The draw's 5 stones raise item 11003 to 17.
                    Assert.Equal(17, (int)game.Server.State.Players["10001"]["Bag"]["11003"]);
                    Assert.Equal(10, (int)game.Server.State.Players["10001"]["LimitHero"]["Score"]);
                }
            }
        }

        [Fact]
        public void Limited_hero_ten_draw_lands_ten_cards_then_offers_close_and_again()
        {
            using (var game = new Game())
            {
                // 1000 gems cover the 900 that ten calls cost.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Bag"]["2"] = 1000;
                OpenLimitHero(game);

                Launcher.Press(LimitHero + "/BuyTen");

                // The ten cards land over time, so the wait allows up to 20 s.
                Assert.True(game.RunUntil(() => Shown("LimitHrShowDialog") != null && Shown("LimitHrShowDialog").transform.Find("Down").gameObject.activeSelf, 20));
                var dialog = Shown("LimitHrShowDialog");
                Assert.Equal(10, dialog.transform.Find("Items").childCount);
                Assert.Equal("火焰法师灵魂石", dialog.transform.Find("Items").GetChild(9).Find("Name").GetComponent<UILabel>().text);
                Assert.False(dialog.transform.Find("NoClick").gameObject.activeSelf);
                Assert.True(dialog.transform.Find("Down/Again").gameObject.activeInHierarchy);
                Press(dialog, "Down/Close");
                Assert.True(game.RunUntil(() => Shown("LimitHrShowDialog") == null && Launcher.IsShown(LimitHero)));
                lock (game.Server.State.Sync)
                    Assert.Equal(62, (int)game.Server.State.Players["10001"]["Bag"]["11003"]);
            }
        }

        [Fact]
        public void Limited_hero_score_chest_gives_its_reward()
        {
            using (var game = new Game())
            {
                // A score of 10 already meets the one reward's threshold of 10.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["LimitHero"] = new JsonObject { ["Score"] = 10 };
                OpenLimitHero(game);
                // Waits for the single chest with its rotation tween running.
                Assert.True(game.RunUntil(() => game.Find(LimitHero + "/Box/Items").transform.childCount == 1
                    && game.Find(LimitHero + "/Box/Items").transform.GetChild(0).GetComponent<TweenRotation>().enabled));
                var box = game.Find(LimitHero + "/Box/Items").transform.GetChild(0);
                Assert.Equal("Icon_UI_Chest_Normal_1", box.Find("Box").GetComponent<UISprite>().spriteName);

                UICamera.Notify(box.gameObject, "OnClick", null);

                Assert.True(game.RunUntil(() => Shown("GetItemDialog") != null));
                // The chest sprite switches to the open one.
                Assert.Equal("Icon_UI_Chest_Open_1", box.Find("Box").GetComponent<UISprite>().spriteName);
                // Worked through: 500 + 50 = 550 gems.
                Assert.Equal(550, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["LimitHero"]["Rewarded"][0]);
            }
        }

        /// <summary>
        /// Puts altar 2's free call an hour ahead and sets its draw count to 3. With these values,
        /// the next single call on Altar1 yields the ranger card in both tests that use this
        /// helper.
        /// </summary>
        static void DrawHeroCardNext(Game game)
        {
            lock (game.Server.State.Sync)
            {
                game.Server.State.Players["10001"]["AltarNextFree"] = new JsonObject { ["2"] = GameServer.ServerState.Now + 3600 };
                game.Server.State.Players["10001"]["AltarDraws"] = new JsonObject { ["2"] = 3 };
            }
        }

        [Fact]
        public void Altar_hero_not_had_yet_joins_with_the_reveal()
        {
            using (var game = new Game())
            {
                DrawHeroCardNext(game);
                // Removes hero 1002, so the card brings in a new hero.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Hero"].AsObject().Remove("1002");
                OpenAltar(game);

                Launcher.Press(Altar + "/Altar1/Call1");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GetHeroBoard/Show")));
                Assert.Equal("游侠", game.Text("UI/Menu/GetHeroBoard/Name"));
                Assert.NotNull(Client.Me.GetMyHero(1002));
                // the stones the reveal announces reach the bag
                Assert.StartsWith("恭喜召唤出英雄“游侠”，并获得灵魂石10个", game.Text("UI/Menu/GetHeroBoard/Show/Tip"));
                // The new hero comes with 10 stones, seen on the client and in bag item 11002.
                Assert.Equal(10, Client.Me.GetMyHero(1002).NowSoulStone);
                lock (game.Server.State.Sync)
                {
                    // The new hero joins at rating 1.
                    Assert.Equal(1, (int)MyHero(game, "1002")["Rating"]);
                    Assert.Equal(10, (int)game.Server.State.Players["10001"]["Bag"]["11002"]);
                }
            }
        }

        [Fact]
        public void Altar_hero_already_had_turns_into_soul_stones()
        {
            using (var game = new Game())
            {
                DrawHeroCardNext(game);
                OpenAltar(game);

                Launcher.Press(Altar + "/Altar1/Call1");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GetHeroBoard/Show")));
                Assert.Equal("游侠", game.Text("UI/Menu/GetHeroBoard/Name"));
                // Owned already, the 1-star card turns into 5 stones of item 11002.
                Assert.StartsWith("已拥有此英雄，1星英雄转化为灵魂石5个", game.Text("UI/Menu/GetHeroBoard/Show/Tip"));
                lock (game.Server.State.Sync)
                    Assert.Equal(5, (int)game.Server.State.Players["10001"]["Bag"]["11002"]);
            }
        }

        [Fact]
        public void Altar_ten_draw_with_two_copies_of_a_hero_reveals_each_and_closes()
        {
            using (var game = new Game())
            {
                // 3000 gems go to the bag for the ten calls.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Bag"]["2"] = 3000;
                OpenAltar(game);

                // Errors logged over both reveals are collected.
                var errors = Logged(LogType.Error, () =>
                {
                    Launcher.Press(Altar + "/Altar1/Call10");
                    // Two ranger reveals come in a row before the item dialog.
                    Reveal(game, "游侠", "Ranger(Clone)");
                    Reveal(game, "游侠", "Ranger(Clone)");
                    Assert.True(game.RunUntil(() => Shown("AltarItemDialog") != null && Shown("AltarItemDialog").transform.Find("Down").gameObject.activeSelf));
                });

                Assert.Empty(errors);
                Assert.Equal(10, Shown("AltarItemDialog").transform.Find("Items").childCount);
                // Worked through: two copies of an owned hero give 2 × 5 = 10 stones.
                Assert.Equal(10, Client.Me.GetMyHero(1002).NowSoulStone);
                Press(Shown("AltarItemDialog"), "Down/Close");
                // Close returns to the altar board.
                Assert.True(game.RunUntil(() => Shown("AltarItemDialog") == null && Launcher.IsShown(Altar)));
                lock (game.Server.State.Sync)
                    Assert.Equal(10, (int)game.Server.State.Players["10001"]["Bag"]["11002"]);
            }
        }

        [Fact]
        public void Altar_pool_preview_groups_the_items_by_type()
        {
            using (var game = new Game())
            {
                OpenAltar(game);

                Launcher.Press(Altar + "/Altar1/Icon");

                // Line3, the hero heading, is waited for so the whole list is in.
                Assert.True(game.RunUntil(() => Shown("AltarItemListDialog") != null && Text(Shown("AltarItemListDialog"), "Scroll/Line3") != ""));
                var dialog = Shown("AltarItemListDialog");
                Assert.Equal("高价值物品", Text(dialog, "Scroll/Line0"));
                Assert.Equal("英雄", Text(dialog, "Scroll/Line3"));
                // Child 12 of the list is the ranger's card, and it shows a star.
                var heroCard = dialog.transform.Find("Scroll/List").GetChild(12);
                Assert.Equal("游侠", heroCard.Find("Icon/Name").GetComponent<UILabel>().text);
                Assert.True(heroCard.Find("Stars/Star0").gameObject.activeSelf);
            }
        }

        [Fact]
        public void Artifact_discarded_talent_swaps_back_in()
        {
            using (var game = new Game())
            {
                // Marks talent 3 as discarded on the first artifact only.
                OpenArtifacts(game, MyArtifacts.Replace("\"Skill\":[1,2,3]}", "\"Skill\":[1,2,3],\"Discarded\":[3]}"));

                Launcher.Press(Artifact + "/Discarded");
                Assert.True(game.RunUntil(() => Shown("DiscardedTalentDialog") != null
                    && Shown("DiscardedTalentDialog").transform.Find("Using/List").childCount == 2 && Shown("DiscardedTalentDialog").transform.Find("Discarded/List").childCount == 1));
                var dialog = Shown("DiscardedTalentDialog");
                Assert.Equal("神器·天罚", Text(dialog, "Discarded/List/DiscardedTalentListItem/Talent/Name"));
                // Picks the discarded talent, then the second talent in use (index 1), then
                // presses Exchange.
                Press(dialog, "Discarded/List/DiscardedTalentListItem");
                UICamera.Notify(dialog.transform.Find("Using/List").GetChild(1).gameObject, "OnClick", null);
                Press(dialog, "Exchange");
                Assert.True(game.RunUntil(() => Shown("DiscardedTalentNoticeDialog") != null));
                Assert.Equal("神器·守护", Text(Shown("DiscardedTalentNoticeDialog"), "UsingName"));
                Assert.Equal("40", Text(Shown("DiscardedTalentNoticeDialog"), "Cost"));
                Press(Shown("DiscardedTalentNoticeDialog"), "OK");

                Assert.True(game.RunUntil(() => game.Text(Artifact + "/Talents/Talent1/Name") == "神器·天罚"));
                lock (game.Server.State.Sync)
                {
                    // Worked through: slot 1's talent 2 swaps with the discarded 3, so [1,2,3]
                    // becomes [1,3,3], the discarded list goes from [3] to [2], and gems fall 500
                    // − 40 = 460.
                    Assert.Equal("[1,3,3]", MyArtifact(game, 0)["Skill"].ToJsonString());
                    Assert.Equal("[2]", MyArtifact(game, 0)["Discarded"].ToJsonString());
                    Assert.Equal(460, (int)game.Server.State.Players["10001"]["Bag"]["2"]);
                }
            }
        }

        [Fact]
        public void Rune_stone_slot_equips_the_stone_from_the_bag()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");

                // Equip2 is the third slot.
                Launcher.Press(Board + "/State/Equip/Equip2");
                Assert.True(game.RunUntil(() => Shown("EquipmentDialog") != null));
                var dialog = Shown("EquipmentDialog");
                Assert.Equal("青铜之铠", Text(dialog, "Info/Name"));
                // The stone is in the bag, so the button equips it.
                Assert.Equal("装备", Text(dialog, "Info/Button/Label"));
                Press(dialog, "Info/Button");

                Assert.True(game.RunUntil(() => Shown("EquipmentDialog") == null));
                // The client marks slot 2 as equipped.
                Assert.Equal(RuneStoneEquipState.Equiped, UIInfo.ShowHeroInfo.RuneStones[2].GetEquipState());
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(0, (int)MyHero(game, "1001")["Equip"][2]);
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["3003"]);
                }
            }
        }

        [Fact]
        public void Rune_stone_slot_fuses_the_missing_stone_from_fragments()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Bag"]["3102"] = 10;
                // Hero 1002's second slot has no stone to equip.
                OpenHero(game, "1002");
                Launcher.Press(Board + "/State/Equip/Equip1");
                Assert.True(game.RunUntil(() => Shown("EquipmentDialog") != null));
                var dialog = Shown("EquipmentDialog");
                // With nothing to equip, the button offers the recipe.
                Assert.Equal("合成公式", Text(dialog, "Info/Button/Label"));

                Press(dialog, "Info/Button");
                Assert.Equal("青铜之盔", Text(dialog, "Product/Name"));
                Assert.Equal("一键合成", Text(dialog, "Product/Button/Label"));
                // The needed amount label starts with the [c] color tag.
                Assert.Equal("[c]", Text(dialog, "Product/Needs/Branch0/Amount").Substring(0, 3));
                Press(dialog, "Product/Button");

                // Waits until the info button is enabled again after fusing.
                Assert.True(game.RunUntil(() => dialog.transform.Find("Info/Button").GetComponent<CommonButton>().IsEnable));
                Assert.Equal("装备", Text(dialog, "Info/Button/Label"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Bag"]["3002"]);
                    // Worked through: 10 fragments of 3102 become one stone 3002.
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["3102"]);
                }
            }
        }

        [Fact]
        public void Bag_exp_potion_levels_up_the_hero_tapped_in_the_list()
        {
            using (var game = new Game())
            {
                OpenBag(game, "15");
                Launcher.Press("UI/Menu/PackageBoard/Info/Get");
                // Two heroes are listed, and the knight is first.
                Assert.True(game.RunUntil(() => Shown("HeroLvUpDialog") != null && Shown("HeroLvUpDialog").transform.Find("Scroll/List").childCount == 2));
                var knight = Shown("HeroLvUpDialog").transform.Find("Scroll/List").GetChild(0);
                Assert.Equal("青铜骑士", knight.Find("Name").GetComponent<UILabel>().text);

                UICamera.Notify(knight.gameObject, "OnClick", null);

                // The one potion used on this hero shows at once.
                Assert.Equal("x1", knight.Find("Used").GetComponent<UILabel>().text);
                Assert.True(game.RunUntil(() => knight.Find("Level").GetComponent<UILabel>().text == "Lv.2"));
                Game.Back("HeroLvUpDialog");
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)MyHero(game, "1001")["Level"] == 2; }));
                // Worked through: 5 − 1 = 4 potions on the server.
                lock (game.Server.State.Sync)
                    Assert.Equal(4, (int)game.Server.State.Players["10001"]["Bag"]["15"]);
                // the bag under the closed dialog shows the potions left, in its details and in the potion's row
                Assert.Equal("拥有 [c]" + UIData.StrColorOrange + 4 + UIData.StrColorEnd + "[/c] 件", game.Text("UI/Menu/PackageBoard/Info/Amount"));
                // The bag row whose Name label shows the exp potion reads [b]4.
                Assert.Contains(game.Find("UI/Menu/PackageBoard/Scroll/List").GetComponentsInChildren<UILabel>(),
                    label => label.name == "Amount" && label.transform.parent.Find("Name").GetComponent<UILabel>().text == "经验药水" && label.text == "[b]4");
            }
        }

        [Fact]
        public void Summon_without_the_gold_offers_alchemy()
        {
            using (var game = new Game())
            {
                // 30 stones make the mage ready to summon, and the starting 10000 gold falls short
                // of 20000.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Bag"]["11003"] = 30;
                game.EnterGame();
                OpenHeroList(game);
                Assert.True(game.RunUntil(() => Launcher.IsShown(HeroList + "/1003")));

                Launcher.Press(HeroList + "/1003");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                Press(Shown("NoticeDialog"), "OKButton");

                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null && Text(Shown("NoticeDialog"), "Text") == "金币不足，是否使用炼金术？"));
                // No hero has been made on either the client or the server.
                Assert.Null(Client.Me.GetMyHero(1003));
                lock (game.Server.State.Sync)
                    Assert.Null(game.Server.State.Players["10001"]["Hero"]["1003"]);
            }
        }

        [Fact]
        public void Altar_call_again_pays_once_the_free_call_is_used()
        {
            using (var game = new Game())
            {
                OpenAltar(game);
                Launcher.Press(Altar + "/Altar0/Call1");
                Assert.True(game.RunUntil(() => Shown("AltarItemDialog") != null && Shown("AltarItemDialog").transform.Find("Down").gameObject.activeSelf));
                var dialog = Shown("AltarItemDialog");
                // After the free call, calling again costs 10000 gold.
                Assert.Equal("10000）", Text(dialog, "Down/Again/Price"));

                Press(dialog, "Down/Again");

                Assert.True(game.RunUntil(() => dialog.transform.Find("Down").gameObject.activeSelf
                    && dialog.transform.Find("Items").GetChild(0).Find("Name").GetComponent<UILabel>().text == "体力药水"));
                // Worked through: 10000 − 10000 = 0 gold, and stamina potions go from 2 + 1 = 3.
                Assert.Equal(0, (int)Client.Me.Gold.Amount);
                lock (game.Server.State.Sync)
                    Assert.Equal(3, (int)game.Server.State.Players["10001"]["Bag"]["16"]);
            }
        }

        [Fact]
        public void Artifact_forge_asks_before_eating_a_fine_artifact()
        {
            using (var game = new Game())
            {
                // Active artifact 2, at level 2 with 200 exp, is fed artifact 1.
                OpenArtifacts(game, "[{\"ID\":2,\"Index\":0,\"Level\":2,\"Exp\":200,\"MainSkill\":9102,\"Skill\":[1,2,3]},{\"ID\":1,\"Index\":0,\"Level\":1,\"Exp\":0,\"MainSkill\":9101,\"Skill\":[1,2,3]}]");
                Assert.Equal("青铜盾", game.Text(Artifact + "/txtArtifactName"));
                Launcher.Press(Artifact + "/Intensify");
                Assert.True(game.RunUntil(() => Shown("ArtifactIntensifierDialog") != null && Shown("ArtifactIntensifierDialog").transform.Find("Scroll/List").childCount == 1));
                Press(Shown("ArtifactIntensifierDialog"), "Scroll/List/ArtifactBoardEatItem");

                Press(Shown("ArtifactIntensifierDialog"), "Intensify");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                // Forging with this material asks for confirmation before anything is spent.
                Assert.Equal("铸造材料中包含高品质神器，是否确定？", Text(Shown("NoticeDialog"), "Text"));
                Press(Shown("NoticeDialog"), "OKButton");

                // Worked through: 200 + 100 = 300 of 300.
                Assert.True(game.RunUntil(() => game.Text(Artifact + "/txtNowExp") == "300/300"));
                lock (game.Server.State.Sync)
                    Assert.Single(game.Server.State.Players["10001"]["Artifacts"].AsArray());
            }
        }

        [Fact]
        public void Limited_hero_call_waits_for_the_event_start()
        {
            using (var game = new Game())
            {
                // The start is 3 days and 1 hour from now: 3 × 86400 + 3600 = 262800 s.
                OpenLimitHero(game, 3 * 86400 + 3600);

                Launcher.Press(LimitHero + "/BuyOne");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("活动开始后才可以购买哦", game.Text("UI/Load/TextTip/Text"));
                Assert.True(game.RunUntil(() => game.Text(LimitHero + "/LeftTime/Desc") == "活动开始时间："));
                // The days left until the start show as 3.
                Assert.Equal("3", game.Text(LimitHero + "/LeftTime/Day"));
                // No gems have been spent.
                Assert.Equal(500, (int)Client.Me.Gem.Amount);
            }
        }
    }
}
