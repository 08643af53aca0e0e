/*
 * UI-driven tests that each start a Game with its own server state, optionally seed the player's
 * JSON under game.Server.State.Sync before EnterGame, then drive screens by path with
 * Launcher.Press or by sending NGUI events with UICamera.Notify. Because screens and dialogs build
 * over several frames, each step polls with game.RunUntil, which returns false on timeout, before
 * asserting on labels, client models and the server's stored JSON. OpenHeroScreen, DialogText, Tip
 * and DragSkill are the shared steps: reach a hero's board, read a dialog label, read and dismiss
 * the floating tip, and cast a skill by dragging it onto a unit.
 */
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
        /// <summary>
        /// Path prefix of the hero board; every hero-screen lookup below is built by appending a
        /// child path to it.
        /// </summary>
        private const string HeroBoard = "UI/Menu/CharacterBoard";

        /// <summary>
        /// The hero screen of one of the player's heroes, from the hero list.
        /// </summary>
        private static void OpenHeroScreen(Game game, string id)
        {
            // Goes through the hero list rather than straight to the board, so the board is opened
            // the way a player opens it.
            HeroTests.OpenHeroList(game);
            // The list entry is named after the hero id, so it has to exist before it can be
            // pressed.
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard/Scroll/List/" + id)));
            Launcher.Press("UI/Menu/HeroListBoard/Scroll/List/" + id);
            // Being shown is not enough: the wait also needs the shown hero to be the requested
            // one and the level label filled, so later reads do not see the board's empty or
            // previous contents.
            Assert.True(game.RunUntil(() => Launcher.IsShown(HeroBoard) && UIInfo.ShowHeroInfo.Data.ID.ToString() == id && game.Text(HeroBoard + "/State/Lv") != ""));
        }

        private static string DialogText(string dialog, string path)
        {
            // GameObject.Find returns null for a missing dialog and the chained .transform then
            // throws, so callers first wait for the dialog to exist.
            return GameObject.Find(dialog).transform.Find(path).GetComponent<UILabel>().text;
        }

        private static string Tip(Game game)
        {
            // The second argument is the failure message shown when the tip does not appear in
            // time.
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")), "tip");
            string text = game.Text("UI/Load/TextTip/Text");
            // Hiding the tip after reading it lets the next Tip call wait for a fresh tip instead
            // of returning at once with stale text.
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
                HeroTests.PressTab(game, "Skill", "Skill");

                // held: the skill's tip, gone when let go
                GameObject info = game.Find(HeroBoard + "/Skill/Skill0/Info");
                // The tip dialog type is set as soon as the press arrives, so it is asserted at
                // once, while the dialog object itself appears later and has to be waited for.
                UICamera.Notify(info, "OnPress", true);
                Assert.Equal(DialogType.SkillInfoTip, MainNGUIController.Instance.CurrentDialogType);
                Assert.Same(UIInfo.ShowHeroInfo.Skills[0], UIInfo.ShowTipSkillInfo);
                Assert.True(game.RunUntil(() => GameObject.Find("SkillInfoTipDialog") != null), "skill tip");
                Assert.Equal("重击", DialogText("SkillInfoTipDialog", "Tip/Name"));
                Assert.Equal(UIInfo.ShowHeroInfo.Skills[0].GetDescription(), DialogText("SkillInfoTipDialog", "Tip/Description"));
                // Releasing the press must clear the dialog type back to None.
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
                // The Set button is shown disabled, yet a click on it still produces the
                // locked-skill tip read below.
                Assert.False(GameObject.Find("SetMainSkillDialog").transform.Find("Set").GetComponent<CommonButton>().IsEnable);
                UICamera.Notify(GameObject.Find("SetMainSkillDialog").transform.Find("Set").gameObject, "OnClick", null);
                Assert.Equal("该技能尚未解锁", Tip(game));
                // Closing the dialog by the back action; the next step waits for it to be gone
                // before reopening the skill tab.
                Game.Back("SetMainSkillDialog");
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") == null));
                // a way back turns the hero screen to its intro tab (MenuBackButton)
                HeroTests.PressTab(game, "Skill", "Skill");

                // his shield wall works by itself
                UICamera.Notify(game.Find(HeroBoard + "/Skill/Skill1/Icon"), "OnClick", null);
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") != null), "skill dialog");
                Assert.Equal("盾墙", DialogText("SetMainSkillDialog", "Name"));
                Assert.Equal("被动", DialogText("SetMainSkillDialog", "Type"));
                Assert.Equal("无", DialogText("SetMainSkillDialog", "Class"));
                // Unlike the locked case, the button state is not asserted here; the click only
                // has to produce the tip that a passive skill can't be the assist skill.
                UICamera.Notify(GameObject.Find("SetMainSkillDialog").transform.Find("Set").gameObject, "OnClick", null);
                Assert.Equal("被动技能无法设置为默认辅助技能", Tip(game));
                Game.Back("SetMainSkillDialog");
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") == null));
                HeroTests.PressTab(game, "Skill", "Skill");

                // the ranger's multi-shot becomes the skill he casts beside the leader
                Launcher.Press(HeroBoard + "/NextRight");
                Assert.Equal(1002, UIInfo.ShowHeroInfo.Data.ID);
                UICamera.Notify(game.Find(HeroBoard + "/Skill/Skill1/Icon"), "OnClick", null);
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") != null), "skill dialog");
                Assert.Equal("多重射击", DialogText("SetMainSkillDialog", "Name"));
                // An unlocked active skill enables Set.
                Assert.True(GameObject.Find("SetMainSkillDialog").transform.Find("Set").GetComponent<CommonButton>().IsEnable);
                UICamera.Notify(GameObject.Find("SetMainSkillDialog").transform.Find("Set").gameObject, "OnClick", null);
                // A successful Set closes the dialog by itself, unlike the two refusals above,
                // which leave it open.
                Assert.True(game.RunUntil(() => GameObject.Find("SetMainSkillDialog") == null), "closed when set");
                // The choice is checked in four places: the index on the hero, the flag on the
                // skill, a copy rebuilt from the hero's JSON, and the server's stored record.
                Assert.Equal(1, UIInfo.ShowHeroInfo.MainSkill);
                Assert.True(UIInfo.ShowHeroInfo.Skills[1].IsMainSkill);
                Assert.Equal(1, new HeroInfo(UIInfo.ShowHeroInfo.ToJsonString()).MainSkill);
                // Every server-state access in these tests takes this lock.
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Hero"]["1002"]["MainSkill"]);
            }
        }
        [Fact]
        public void Skill_upgrade_held_repeats_until_the_skill_points_run_out_then_offers_points_and_without_gold_alchemy()
        {
            using (var game = new Game())
            {
                // Seeded before EnterGame so the client loads these values: hero level 5, two
                // skill points, and 350 of bag item 1, which the later gold checks show is the
                // gold balance.
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    player["Hero"]["1001"]["Level"] = 5;
                    player["SkillPoint"] = new System.Text.Json.Nodes.JsonObject { ["Value"] = 2, ["Time"] = GameServer.ServerState.Now };
                    player["Bag"]["1"] = 350;
                }
                game.EnterGame();
                OpenHeroScreen(game, "1001");
                HeroTests.PressTab(game, "Skill", "Skill");
                GameObject add = game.Find(HeroBoard + "/Skill/Skill0/Add");

                // held: a level every 1/8 s after 0.3 s, 100 then 150 gold, until no skill point is left
                UICamera.Notify(add, "OnPress", true);
                // Holding repeats the upgrade until the points run out and the notice appears; 3 s
                // leaves room for two repeats after the 0.3 s delay.
                Assert.True(game.RunUntil(() => GameObject.Find("NoticeDialog") != null, 3), "out of skill points");
                UICamera.Notify(add, "OnPress", false);
                // Worked through: two points give two levels, 1 to 3, and 350 - 100 - 150 leaves
                // the 100 gold asserted next.
                Assert.Equal("Lv.3", game.Text(HeroBoard + "/Skill/Skill0/Lv"));
                Assert.Equal("0/10", game.Text(HeroBoard + "/Skill/SkillPoint"));
                Assert.Equal(100, (int)Client.Me.Gold.Amount);
                Assert.StartsWith("您没有足够的技能点。", DialogText("NoticeDialog", "Text"));
                // OK on the notice buys skill points, which the label then shows as 10/10.
                UICamera.Notify(GameObject.Find("NoticeDialog").transform.Find("OKButton").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => game.Text(HeroBoard + "/Skill/SkillPoint") == "10/10"), "points bought");

                // the next level costs 200 gold
                UICamera.Notify(add, "OnClick", null);
                // With 100 gold the 200-gold level can't be paid, so the alchemy offer appears and
                // the level stays at 3.
                Assert.True(game.RunUntil(() => GameObject.Find("NoticeDialog") != null && DialogText("NoticeDialog", "Text") == "金币不足，是否使用炼金术？"), "alchemy offered");
                Assert.Equal("Lv.3", game.Text(HeroBoard + "/Skill/Skill0/Lv"));
                WsClient.Ins.AddAllWait();
                // After AddAllWait the test waits until the server records skill 0 at level 3.
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Skill"][0] == 3; }), "levels sent");
                lock (game.Server.State.Sync)
                    Assert.Equal(100, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
            }
        }
        [Fact]
        public void Hero_screen_the_arrows_go_through_the_owned_heroes_and_the_main_menu_button_brings_back_the_last_one_in_a_framed_preview()
        {
            using (var game = new Game())
            {
                game.EnterGame();

                // the hero figure on the main menu's hero button picks one of its three idles every 5 s
                Animator figure = game.Find("UI/Menu/BattleBottomBoard/Character/Figure").GetComponent<Animator>();
                // Setting -1 first means the wait below only passes on a fresh pick; the 6 s limit
                // covers one 5 s period.
                figure.SetInteger("IdleNum", -1);
                Assert.True(game.RunUntil(() => figure.GetInteger("IdleNum") >= 0, 6), "an idle picked");
                // A pick must be one of the three idles, 0 to 2.
                Assert.InRange(figure.GetInteger("IdleNum"), 0, 2);

                // from the hero list, the arrows skip the heroes not had
                OpenHeroScreen(game, "1001");
                // From 1001 the right arrow goes to 1002 and then to the next owned hero; the left
                // arrow returns to 1002.
                Launcher.Press(HeroBoard + "/NextRight");
                Assert.Contains("游侠", game.Text(HeroBoard + "/State/Name"));
                Assert.Equal(1002, UIInfo.ShowHeroInfo.Data.ID);
                Launcher.Press(HeroBoard + "/NextRight");
                Assert.Contains("青铜骑士", game.Text(HeroBoard + "/State/Name"));
                Launcher.Press(HeroBoard + "/NextLeft");
                Assert.Contains("游侠", game.Text(HeroBoard + "/State/Name"));
                // Kept before leaving so its active state can still be checked once the board is
                // closed.
                Camera preview = game.Find(HeroBoard + "/Rotate/Show/Camera").GetComponent<Camera>();
                Launcher.Press(HeroBoard + "/Back");
                Assert.True(game.RunUntil(() => !Launcher.IsShown(HeroBoard)));
                Assert.False(preview.gameObject.activeSelf, "the preview camera off with the screen");
                Launcher.Press("UI/Menu/HeroListBoard/Back");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Main));

                // The main menu's hero button reopens the board on the last hero viewed, 1002, not
                // on 1001.
                Launcher.Press("UI/Menu/BattleBottomBoard/Character");
                Assert.True(game.RunUntil(() => Launcher.IsShown(HeroBoard)), "hero screen");
                Assert.Equal(MenuType.Character, MainNGUIController.Instance.CurrentMenuType);
                Assert.Contains("游侠", game.Text(HeroBoard + "/State/Name"));

                // the preview camera's viewport spans the frame's corners, its size in proportion
                Camera ui = MainNGUICamera.instance.GetComponent<Camera>();
                // Corner markers of the frame in screen pixels, compared with the preview camera's
                // normalised viewport.
                Vector3 topLeft = ui.WorldToScreenPoint(game.Find(HeroBoard + "/Rotate/TopLeft").transform.position);
                Vector3 bottomRight = ui.WorldToScreenPoint(game.Find(HeroBoard + "/Rotate/BottomRight").transform.position);
                Rect rect = preview.rect;
                Assert.True(rect.height > 0f && rect.height < 1f, "a part of the screen");
                // Screen y grows upward, so the top-left corner matches rect.y + rect.height and
                // the bottom-right corner matches rect.y.
                Assert.Equal(topLeft.x, rect.x * Screen.width, 2);
                Assert.Equal(topLeft.y, (rect.y + rect.height) * Screen.height, 2);
                Assert.Equal(bottomRight.x, (rect.x + rect.width) * Screen.width, 2);
                Assert.Equal(bottomRight.y, rect.y * Screen.height, 2);
                // Orthographic size scales with the viewport height: a height of 0.5 gives a size
                // of 1.5.
                Assert.Equal(3f * rect.height, preview.orthographicSize, 4);
                // a black line along the viewport's edge
                game.RunUntil(() => false, 0.05f);
                // Worked through: with rect.y at 0.25 the line sits at 545 - 270 = 275.
                Assert.Equal(545f - 1080f * rect.y, game.Find(HeroBoard + "/Rotate/Frame/Line").transform.localPosition.y, 2);
                // it draws into the preview picture, on again with the screen
                UITexture picture = game.Find(HeroBoard + "/Rotate/Preview").GetComponent<UITexture>();
                // The picture shows a RenderTexture that is also the preview camera's target, 400
                // by 500 in RGB565.
                RenderTexture texture = Assert.IsType<RenderTexture>(picture.mainTexture);
                Assert.Same(texture, preview.targetTexture);
                Assert.Equal(400, texture.width);
                Assert.Equal(500, texture.height);
                Assert.Equal(RenderTextureFormat.RGB565, texture.format);
                Assert.True(preview.gameObject.activeSelf);
                // the backdrop turns to the camera
                Transform backdrop = game.Find(HeroBoard + "/Rotate/Show/BK").transform;
                // The height difference is dropped so only the horizontal facing is compared,
                // within half a degree.
                Vector3 toCamera = preview.transform.position - backdrop.position;
                toCamera.y = 0f;
                Assert.True(Vector3.Angle(backdrop.forward, toCamera) < 0.5f, "faces the camera");
            }
        }

        [Fact]
        public void Main_menu_clouds_drift_over_the_town_and_the_guide_lists_what_to_do_next()
        {
            using (var game = new Game())
            {
                game.EnterGame();

                // clouds cross their 40 units in 40 s, in real time, one to the right, one to the left, each coming back in at the other end
                Transform right = game.Find("BackGround/Far/Cloud").transform, left = game.Find("BackGround/Far/Cloud2").transform;
                // Each x is mapped from -20..20 to a 0..1 phase; x = 0 gives 0.5.
                float rightAt = (right.localPosition.x + 20f) / 40f, leftAt = (left.localPosition.x + 20f) / 40f;
                // Real time is measured rather than game time, since the clouds move in real time.
                float start = Time.realtimeSinceStartup;
                game.RunUntil(() => false, 1f);
                // Elapsed seconds over 40 give the fraction of a crossing covered.
                float drift = (Time.realtimeSinceStartup - start) / 40f;
                // Mathf.Repeat wraps the phase: a phase of 0.99 plus 0.025 becomes 0.015, so the
                // right cloud is expected at -19.4 after re-entering at the left end.
                Assert.Equal(-20f + 40f * Mathf.Repeat(rightAt + drift, 1f), right.localPosition.x, 1);
                // The left cloud subtracts the drift and wraps the other way.
                Assert.Equal(-20f + 40f * Mathf.Repeat(leftAt - drift, 1f), left.localPosition.x, 1);
                Assert.Equal(5f, left.localPosition.y);

                // the guide list fills once the dialog has opened
                Launcher.Press("UI/Menu/MainMidTopBoard/Guide");
                Assert.True(game.RunUntil(() => GameObject.Find("GuideDialog") != null), "guide dialog");
                Transform list = GameObject.Find("GuideDialog").transform.Find("List");
                // The entries are built after the dialog opens, so the count is waited for.
                Assert.True(game.RunUntil(() => list.childCount == 3), "three entries");
                Assert.Equal("提升等级", list.GetChild(0).Find("Name").GetComponent<UILabel>().text);
                Assert.Equal("挑战冒险关卡获得团队经验", list.GetChild(0).Find("Describe").GetComponent<UILabel>().text);
                Assert.Equal("Icon_UI_Guide_2", list.GetChild(1).Find("Icon").GetComponent<UISprite>().spriteName);
                Assert.Equal("前往", list.GetChild(1).Find("GoToButton/Label").GetComponent<UILabel>().text);
                // The third entry's go-to button holds a menu target string.
                Assert.Equal("MenuType|Arena", list.GetChild(2).GetComponentInChildren<TaskGoToButton>().strGotoViewName);
                Game.Back("GuideDialog");
                Assert.True(game.RunUntil(() => GameObject.Find("GuideDialog") == null), "closed");
                // The list reference from before closing is reused; closing the dialog empties it.
                Assert.Equal(0, list.childCount);
            }
        }
        [Fact]
        public void Arena_the_change_button_brings_a_new_set_of_opponents()
        {
            using (var game = new Game())
            {
                const string Arena = "UI/Menu/ArenaBoard";
                // Seeding rank 6 sets which opponents the arena lists.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Arena"] = System.Text.Json.Nodes.JsonNode.Parse("{\"Ranking\": 6}");
                game.EnterGame();
                HeroTests.TapBuilding(game, "Arena");
                // Also waits for UIInfo.CanUpdateEnemy to be false, so the change below starts
                // from a loaded set.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/Enemys/Enemy0/Active") && !UIInfo.CanUpdateEnemy), "opponents");
                Assert.Equal("铁壁", game.Text(Arena + "/Enemys/Enemy0/Active/Icon/Name"));

                Launcher.Press(Arena + "/ChangeButton");

                // the next three of those ranked above the player (6th): the third goes round to the first
                Assert.True(game.RunUntil(() => game.Text(Arena + "/Enemys/Enemy0/Active/Icon/Name") == "寒霜"), "new opponents");
                // The second new opponent's rank label reads 5.
                Assert.Equal("5", game.Text(Arena + "/Enemys/Enemy1/Active/Ranking"));
                Assert.Equal("铁壁", game.Text(Arena + "/Enemys/Enemy2/Active/Icon/Name"));
            }
        }
        /// <summary>
        /// A skill button pressed, the finger slid onto a unit and let go, as a player casts.
        /// </summary>
        private static void DragSkill(Game game, string button, CharacterCom target)
        {
            // Pressing starts the drag; the pointer is then moved to the target's screen position
            // through the world camera.
            UICamera.Notify(game.Find(Play + button), "OnPress", true);
            Engine.SetMousePosition(LTHCamera.instance.Cam.WorldToScreenPoint(target.transform.position));
            // One tenth of a second lets the moved pointer be seen before the release casts.
            game.RunUntil(() => false, 0.1f);
            UICamera.Notify(game.Find(Play + button), "OnPress", false);
        }

        [Fact]
        public void Battle_skill_buttons_a_cast_greys_the_leader_s_other_skills_a_passive_tells_its_state_and_the_assist_hero_s_skill_locks_while_cast()
        {
            using (var game = new Game())
            {
                // two guards (hero 1161/1162, the ranger's skills with a cast animation each), the second one's assist skill set to his multi-shot
                SetTeam(game, (1161, 3), (1162, 1));
                // Written before the level starts so the assist hero enters the battle with his
                // assist skill already set.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Hero"]["1162"]["MainSkill"] = 1;
                StartChapterTwoLevel(game, 204);
                // Auto-casting is switched off so skills fire only when the test drags them.
                if (GameManager.ins.AutoUseSkill)
                    UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
                Hero leader = Hero.heros[0], assistant = Hero.heros[1];
                Enemy troll = Enemy.enemies[0];

                // each HP bar is drawn above the ones before it
                var depths = new System.Collections.Generic.List<int>();
                // Reads the first sprite depth of every HP bar under the HUD root.
                foreach (HUDDepthSet bar in HUDRoot.instance.GetComponentsInChildren<HUDDepthSet>())
                    depths.Add(bar.sprites[0].depth);
                Assert.Equal(2, depths.Count); // the heroes'; the boss's is on the play board
                // Two adjacent bars differ by exactly one depth step.
                Assert.Equal(1, System.Math.Abs(depths[1] - depths[0]));

                // the assist skill is the one set on the hero screen
                SkillButton assist = game.Find(Play + "Suite0Skill").GetComponent<SkillButton>();
                // The assist button holds the same slot object as the assistant's skill slot 1,
                // and its index is 1.
                Assert.Same(assistant.characterSkill.skillSlots[1], assist.skillInfo);
                Assert.Equal(1, assist.skillIndex);

                // the leader's eagle eye works by itself
                UICamera.Notify(game.Find(Play + "Skill2"), "OnPress", true);
                UICamera.Notify(game.Find(Play + "Skill2"), "OnPress", false);
                Assert.Equal("被动技能，已开启", Tip(game));
                Assert.True(game.Find(Play + "Skill2").transform.Find("Passive(Clone)").gameObject.activeSelf);

                // his arrow lights up when ready; cast, it greys his other skills until its animation is over
                CharacterSkillSlot arrow = leader.characterSkill.skillSlots[0];
                // The arrow is ready when its cooldown is spent and its light is on, within 5 s.
                Assert.True(game.RunUntil(() => arrow.currentCD <= 0f && game.Find(Play + "Skill0/Light").activeSelf, 5), "arrow ready");
                Assert.True(game.Find(Play + "Skill0/Ready").activeSelf);
                DragSkill(game, "Skill0", troll);
                // Right after the cast all three of the leader's buttons are fully greyed, fill 1.
                Assert.True(SkillActionCDShow.instance.isCDing, "greyed");
                foreach (int i in new[] { 0, 1, 2 })
                    Assert.Equal(1f, game.Find(Play + "Skill" + i + "/ActionCD").GetComponent<UISprite>().fillAmount);
                // Within 0.1 s the other buttons' colliders are off and the arrow's light goes
                // out.
                Assert.True(game.RunUntil(() => !game.Find(Play + "Skill1").GetComponent<BoxCollider>().enabled && !game.Find(Play + "Skill0/Light").activeSelf, 0.1f), "the other skills can't be pressed");
                Assert.True(game.RunUntil(() => !SkillActionCDShow.instance.isCDing, 5), "over");
                // Once the animation ends the grey clears to 0 and the arrow's cooldown is
                // running, which confirms the cast happened.
                Assert.True(arrow.currentCD > 0f, "cast");
                foreach (int i in new[] { 0, 1, 2 })
                    Assert.Equal(0f, game.Find(Play + "Skill" + i + "/ActionCD").GetComponent<UISprite>().fillAmount);

                // the assist skill is locked from its cast to the end of its animation
                CharacterSkillSlot shot = assistant.characterSkill.skillSlots[1];
                // The multi-shot may need up to 8 s to become ready.
                Assert.True(game.RunUntil(() => shot.currentCD <= 0f && game.Find(Play + "Suite0Skill/Light").activeSelf, 8), "multi-shot ready");
                DragSkill(game, "Suite0Skill", troll);
                // The lock shows at once after the cast and clears by itself within 5 s, leaving
                // the skill on cooldown.
                Assert.True(game.Find(Play + "Suite0Skill/Lock").activeSelf, "locked");
                Assert.True(game.RunUntil(() => !game.Find(Play + "Suite0Skill/Lock").activeSelf, 5), "unlocked at the end");
                Assert.True(shot.currentCD > 0f, "cast");
            }
        }
    }
}
