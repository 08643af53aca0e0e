using BronzeKnight.Host;
using System.Text.Json.Nodes;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public class HeroTests
    {
        const string HeroList = "UI/Menu/HeroListBoard/Scroll/List";
        const string Board = "UI/Menu/CharacterBoard";

        static GameObject Shown(string name)
        {
            return GameObject.Find(name);
        }

        static string Text(GameObject root, string path)
        {
            return root.transform.Find(path).GetComponent<UILabel>().text;
        }

        static void Press(GameObject root, string path)
        {
            UICamera.Notify(root.transform.Find(path).gameObject, "OnClick", null);
        }

        static void OpenHero(Game game, string id)
        {
            game.EnterGame();
            MenuRootController.instance.ShowMenu(MenuType.HeroList, true);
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
                MenuRootController.instance.ShowMenu(MenuType.HeroList, true);

                Assert.True(game.RunUntil(() => game.Find(HeroList).transform.childCount >= 2 && game.Text(HeroList + "/1001/Infos/Name") != ""));
                Assert.Equal("青铜骑士", game.Text(HeroList + "/1001/Infos/Name"));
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
                Assert.Equal("0/100", game.Text(Board + "/State/Exp"));
                Assert.Equal("重击", game.Text(Board + "/Skill/Skill0/Name"));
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
                Assert.Equal("5", Text(dialog, "Potions/Potion0/Amount"));

                Press(dialog, "Potions/Potion0");

                Assert.Equal("2", Text(dialog, "Lv"));
                Assert.Equal("4", Text(dialog, "Potions/Potion0/Amount"));
                DialogRootController.instance.CloseDialog();
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Level"] == 2; }));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(100, (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Exp"]);
                    Assert.Equal(4, (int)game.Server.State.Players["10001"]["Bag"]["15"]);
                }
            }
        }

        static JsonNode MyHero(Game game, string id)
        {
            return game.Server.State.Players["10001"]["Hero"][id];
        }

        [Fact]
        public void Talent_upgrade_spends_soul_stones()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");

                Launcher.Press(Board + "/TalentPage/Talent0/Add");

                Assert.Equal("Lv.1", game.Text(Board + "/TalentPage/Talent0/Level"));
                WsClient.Ins.AddAllWait();
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)MyHero(game, "1001")["Talent"][0] == 1; }));
                lock (game.Server.State.Sync)
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["11001"]);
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

                Launcher.Press(Board + "/State/Conjure");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                Assert.Equal("进化需要花费10000金币，是否确认继续？", Text(Shown("NoticeDialog"), "Text"));
                Press(Shown("NoticeDialog"), "OK");

                Assert.True(game.RunUntil(() => Shown("RankUpDialog") != null));
                Assert.True(Shown("RankUpDialog").transform.Find("After/Stars/Star1").gameObject.activeSelf);
                Assert.Equal("2", Text(Shown("RankUpDialog"), "TalentLvAfter"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(2, (int)MyHero(game, "1001")["Rank"]);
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
                Assert.Equal("灵魂石未注入满，无法进化", game.Text("UI/Load/TextTip/Text"));
            }
        }

        [Fact]
        public void One_key_equip_puts_on_the_rune_stones_in_the_bag()
        {
            using (var game = new Game())
            {
                OpenHero(game, "1001");
                Assert.Equal("一键装备", game.Text(Board + "/State/RatingUp/Label"));

                Launcher.Press(Board + "/State/RatingUp");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                Press(Shown("NoticeDialog"), "OK");

                Assert.True(game.RunUntil(() => game.Text(Board + "/State/RatingUp/Label") == "进阶"));
                lock (game.Server.State.Sync)
                {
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
                Press(Shown("NoticeDialog"), "OK");

                Assert.True(game.RunUntil(() => Launcher.IsShown(Board + "/RatingUpEffect")));
                Assert.Equal(2, (int)UIInfo.ShowHeroInfo.Rating);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(2, (int)MyHero(game, "1001")["Rating"]);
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
                    MyHero(game, "1001")["Level"] = 2;
                    MyHero(game, "1001")["Exp"] = 100;
                }
                OpenHero(game, "1001");
                Assert.Equal("10/10", game.Text(Board + "/Skill/SkillPoint"));

                Launcher.Press(Board + "/Skill/Skill0/Add");

                Assert.Equal("Lv.2", game.Text(Board + "/Skill/Skill0/Lv"));
                Assert.Equal("9/10", game.Text(Board + "/Skill/SkillPoint"));
                MenuRootController.instance.ShowMenu(MenuType.Main, true);
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)MyHero(game, "1001")["Skill"][0] == 2; }));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(9900, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                    Assert.Equal(9, (int)game.Server.State.Players["10001"]["SkillPoint"]["Value"]);
                }
            }
        }

        static void OpenBag(Game game, string itemID)
        {
            game.EnterGame();
            MenuRootController.instance.ShowMenu(MenuType.Package, true);
            Assert.True(game.RunUntil(() => game.Find("UI/Menu/PackageBoard/Scroll/List").transform.childCount == Client.Bag.GetItems(ItemClass.All).Count));
            foreach (Transform item in game.Find("UI/Menu/PackageBoard/Scroll/List").transform)
            {
                UICamera.Notify(item.gameObject, "OnClick", null);
                if (UIInfo.ShowItemInfo.Data.ID.ToString() == itemID)
                    break;
            }
            Assert.Equal(itemID, UIInfo.ShowItemInfo.Data.ID.ToString());
        }

        [Fact]
        public void Bag_sells_an_item_for_gold()
        {
            using (var game = new Game())
            {
                OpenBag(game, "15");
                Assert.Equal("经验药水", game.Text("UI/Menu/PackageBoard/Info/Name"));

                Launcher.Press("UI/Menu/PackageBoard/Info/Sale");
                Assert.True(game.RunUntil(() => Shown("SellDialog") != null));
                Assert.Equal("50", Text(Shown("SellDialog"), "TotalPrice"));
                Press(Shown("SellDialog"), "OK");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("出售成功", game.Text("UI/Load/TextTip/Text"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(4, (int)game.Server.State.Players["10001"]["Bag"]["15"]);
                    Assert.Equal(10050, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                }
            }
        }

        [Fact]
        public void Bag_uses_a_stamina_potion()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Stamina"] = new JsonObject { ["Value"] = 10, ["Time"] = 0L };
                OpenBag(game, "16");
                Assert.Equal("使用", game.Text("UI/Menu/PackageBoard/Info/Get/Label"));

                Launcher.Press("UI/Menu/PackageBoard/Info/Get");

                Assert.True(game.RunUntil(() => Client.Me.Stamina.NowValue == 70));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Bag"]["16"]);
            }
        }
    }
}
