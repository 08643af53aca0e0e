using BronzeKnight.Host;
using Game;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BattleTests
    {
        private const string HeroBoard = "UI/Menu/CharacterBoard";

        /// <summary>
        /// The hero screen of one of the player's heroes, from the hero list.
        /// </summary>
        private static void OpenHeroScreen(Game game, string id)
        {
            MenuRootController.instance.ShowMenu(MenuType.HeroList, true);
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard/Scroll/List/" + id)));
            Launcher.Press("UI/Menu/HeroListBoard/Scroll/List/" + id);
            Assert.True(game.RunUntil(() => Launcher.IsShown(HeroBoard) && UIInfo.ShowHeroInfo.Data.ID.ToString() == id && game.Text(HeroBoard + "/State/Lv") != ""));
        }

        private static string DialogText(string dialog, string path)
        {
            return GameObject.Find(dialog).transform.Find(path).GetComponent<UILabel>().text;
        }

        private static string Tip(Game game)
        {
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")), "tip");
            string text = game.Text("UI/Load/TextTip/Text");
            game.Find("UI/Load/TextTip").SetActive(false);
            return text;
        }

        [Fact]
        public void Hero_screen_skills_a_tapped_skill_shows_its_details_and_becomes_the_assist_skill_and_a_held_one_its_tip()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenHeroScreen(game, "1001");

                // held: the skill's tip, gone when let go
                GameObject info = game.Find(HeroBoard + "/Skill/Skill0/Info");
                UICamera.Notify(info, "OnPress", true);
                Assert.Equal(DialogType.SkillInfoTip, MainNGUIController.Instance.CurrentDialogType);
                Assert.Same(UIInfo.ShowHeroInfo.Skills[0], UIInfo.ShowTipSkillInfo);
                UICamera.Notify(info, "OnPress", false);
                Assert.Equal(DialogType.None, MainNGUIController.Instance.CurrentDialogType);

                // the knight's charge comes at rating 2
                UICamera.Notify(game.Find(HeroBoard + "/Skill/Skill2/Icon"), "OnClick", null);
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") != null), "skill dialog");
                Assert.Equal("冲锋 [c][FF0000]（未解锁）[-][/c]", DialogText("SetMainSkillDialog", "Name"));
                Assert.Equal("Lv.1", DialogText("SetMainSkillDialog", "Level"));
                Assert.Equal("主动", DialogText("SetMainSkillDialog", "Type"));
                Assert.Equal("10.0秒", DialogText("SetMainSkillDialog", "CD"));
                Assert.Equal("物理", DialogText("SetMainSkillDialog", "Class"));
                Assert.False(GameObject.Find("SetMainSkillDialog").transform.Find("Set").GetComponent<CommonButton>().IsEnable);
                UICamera.Notify(GameObject.Find("SetMainSkillDialog").transform.Find("Set").gameObject, "OnClick", null);
                Assert.Equal("该技能尚未解锁", Tip(game));
                DialogRootController.instance.CloseDialog();
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") == null));

                // his shield wall works by itself
                UICamera.Notify(game.Find(HeroBoard + "/Skill/Skill1/Icon"), "OnClick", null);
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") != null), "skill dialog");
                Assert.Equal("盾墙", DialogText("SetMainSkillDialog", "Name"));
                Assert.Equal("被动", DialogText("SetMainSkillDialog", "Type"));
                Assert.Equal("无", DialogText("SetMainSkillDialog", "Class"));
                UICamera.Notify(GameObject.Find("SetMainSkillDialog").transform.Find("Set").gameObject, "OnClick", null);
                Assert.Equal("被动技能无法设置为默认辅助技能", Tip(game));
                DialogRootController.instance.CloseDialog();
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") == null));

                // the ranger's multi-shot becomes the skill he casts beside the leader
                OpenHeroScreen(game, "1002");
                UICamera.Notify(game.Find(HeroBoard + "/Skill/Skill1/Icon"), "OnClick", null);
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") != null), "skill dialog");
                Assert.Equal("多重射击", DialogText("SetMainSkillDialog", "Name"));
                Assert.True(GameObject.Find("SetMainSkillDialog").transform.Find("Set").GetComponent<CommonButton>().IsEnable);
                UICamera.Notify(GameObject.Find("SetMainSkillDialog").transform.Find("Set").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") == null), "closed when set");
                Assert.Equal(1, UIInfo.ShowHeroInfo.MainSkill);
                Assert.True(UIInfo.ShowHeroInfo.Skills[1].IsMainSkill);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Hero"]["1002"]["MainSkill"]);
            }
        }
        [Fact]
        public void Skill_upgrade_held_repeats_until_the_skill_points_run_out_then_offers_points_and_without_gold_alchemy()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    player["Hero"]["1001"]["Level"] = 5;
                    player["SkillPoint"] = new System.Text.Json.Nodes.JsonObject { ["Value"] = 2, ["Time"] = GameServer.ServerState.Now };
                    player["Bag"]["1"] = 350;
                }
                game.EnterGame();
                OpenHeroScreen(game, "1001");
                GameObject add = game.Find(HeroBoard + "/Skill/Skill0/Add");

                // held: a level every 1/8 s after 0.3 s, 100 then 150 gold, until no skill point is left
                UICamera.Notify(add, "OnPress", true);
                Assert.True(game.RunUntil(() => GameObject.Find("NoticeDialog") != null, 3), "out of skill points");
                UICamera.Notify(add, "OnPress", false);
                Assert.Equal("Lv.3", game.Text(HeroBoard + "/Skill/Skill0/Lv"));
                Assert.Equal("0/10", game.Text(HeroBoard + "/Skill/SkillPoint"));
                Assert.Equal(100, (int)Client.Me.Gold.Amount);
                Assert.StartsWith("您没有足够的技能点。", DialogText("NoticeDialog", "Text"));
                UICamera.Notify(GameObject.Find("NoticeDialog").transform.Find("OK").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => game.Text(HeroBoard + "/Skill/SkillPoint") == "10/10"), "points bought");

                // the next level costs 200 gold
                UICamera.Notify(add, "OnClick", null);
                Assert.True(game.RunUntil(() => GameObject.Find("NoticeDialog") != null && DialogText("NoticeDialog", "Text") == "金币不足，是否使用炼金术？"), "alchemy offered");
                Assert.Equal("Lv.3", game.Text(HeroBoard + "/Skill/Skill0/Lv"));
                WsClient.Ins.AddAllWait();
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Skill"][0] == 3; }), "levels sent");
                lock (game.Server.State.Sync)
                    Assert.Equal(100, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
            }
        }
    }
}
