/*
 * Drives the running game through its own UI and checks the visual effects. It covers the dialog
 * open and close animations, button and list glows, background scrolling, the VIP celebration, the
 * tap sparkle and a Lua patch hook. Each test builds a Game inside a using block and enters the
 * town or a level. It reaches a state by polling RunUntil with a timeout, then steps a fixed
 * number of frames with Frames or Launcher.Frame to sample scales, alphas, positions and render
 * queues mid-animation. ClickMask, OpenGoldDialog and GemOrder are the shared routes into the UI
 * state that several tests need.
 */
using System.Linq;
using BronzeKnight.Host;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BattleTests
    {
        private static int ClickMask()
        {
            // The tests read a zero mask as the UI taking no taps while a dialog animates, and any
            // other value as taps being accepted again.
            return MainNGUICamera.instance.NguiCamera.eventReceiverMask;
        }

        // the alchemy dialog, as the altar offers it when the gold is short for ten calls
        private static void OpenGoldDialog(Game game)
        {
            HeroTests.TapBuilding(game, "Altar");
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/AltarBoard"), 5), "altar");
            // The NoticeDialog only appears because the ten-call price exceeds the gold held, so
            // the following 5-second wait fails if the account has enough gold.
            Launcher.Press("UI/Menu/AltarBoard/Altar0/Call10");
            Assert.True(game.RunUntil(() => GameObject.Find("NoticeDialog") != null, 5), "alchemy offered");
            // The OK press is sent as an OnClick notify straight to the button object, so it needs
            // neither a screen position nor a nonzero click mask.
            UICamera.Notify(GameObject.Find("NoticeDialog").transform.Find("OKButton").gameObject, "OnClick", null);
        }

        // the gem page from the top bar's gem button, and its 60-gem order
        private static BaseListItem GemOrder(Game game)
        {
            Launcher.Press("UI/Menu/TopBoard/Gem/Add");
            BaseListItem row = null;
            // The assignment inside the condition keeps the matching row for the return; row stays
            // null until the list is filled and a row's Amount label matches.
            Assert.True(game.RunUntil(() => DiamondDialog.instance != null && (row = DiamondDialog.instance.showDiamond.scrollContent.getItemList()
                .FirstOrDefault(r => r.transform.Find("Amount").GetComponent<UILabel>().text == "60钻石")) != null, 10), "gem orders listed");
            return row;
        }

        // frames for this much game time
        private static void Frames(float seconds)
        {
            // The frame count is the duration over FrameTime, rounded; if FrameTime were 0.02,
            // Frames(0.1f) would run 5 frames, and a duration under half a frame runs none.
            for (int i = 0; i < Mathf.RoundToInt(seconds / Launcher.FrameTime); i++)
                Launcher.Frame();
        }

        [Fact]
        public void The_gold_dialog_pops_in_over_its_fading_background_and_takes_taps_only_once_it_stands()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenGoldDialog(game);
                Assert.True(game.RunUntil(() => GoldDialog.instance != null && GoldDialog.instance.gameObject.activeInHierarchy, 5));
                Transform dialog = GoldDialog.instance.transform;
                var effect = dialog.GetComponent<UIEffectDialog>();
                var background = dialog.Find("Background").GetComponent<UIWidget>();
                Transform button = dialog.Find("VIPButton");

                // while it grows, taps reach nothing
                Assert.True(effect.IsPlaying);
                // Sampled right after opening, before any extra frame, so the open effect has only
                // just begun.
                Assert.Equal(0, ClickMask());
                // The background ends at 0.7 alpha, so a lower value means its fade-in is still
                // under way.
                Assert.True(background.alpha < 0.7f, "background still fading in");
                Frames(0.1f);
                // After 0.1 s the scale must be between its start and its end; the 1.05 bound
                // leaves room for a small overshoot.
                Assert.InRange(dialog.localScale.x, 0.05f, 1.05f);

                Assert.True(game.RunUntil(() => !effect.IsPlaying, 2), "open animation ends");
                // Exact equality holds only if the effect snaps scale and alpha to their final
                // values when it stops.
                Assert.Equal(Vector3.one, dialog.localScale);
                Assert.Equal(1f, dialog.GetComponent<UIWidget>().alpha);
                Assert.NotEqual(0, ClickMask());
                Assert.Equal(new Vector3(0, 400, 0), dialog.Find("Banner").localPosition);
                // Exact float equality, so the background fade must land on 0.7 itself rather than
                // approach it.
                Assert.True(game.RunUntil(() => background.alpha == 0.7f, 1), "background dimmed");

                // the glow runs round the button: its corners are the button's, drawn above the button's panel
                Assert.True(game.RunUntil(() => button.childCount > 0 && button.GetChild(0).gameObject.activeSelf, 1), "glow shown");
                GameObject glow = button.GetChild(0).gameObject;
                var set = glow.GetComponent<UIEffect_Button_Set>();
                // Starting points at opposite corners, (-80,30) and (80,-30), describe a 160 by 60
                // outline around the button's centre.
                Assert.Equal(new Vector3(-80, 30, 0), set.moves[0].Polygon[0]);
                Assert.Equal(new Vector3(80, -30, 0), set.moves[1].Polygon[0]);
                // Both the trail material and the particle renderer must sit 10 above the panel's
                // starting queue so they draw over its widgets.
                int queue = button.GetComponent<UIWidget>().panel.startingRenderQueue + 10;
                Assert.Equal(queue, set.trails[0].TrailData.TrailMaterial.renderQueue);
                Assert.Equal(queue, set.particles[0].GetComponent<Renderer>().material.renderQueue);
                Vector3 spark = set.moves[0].transform.localPosition;
                Frames(0.2f);
                Vector3 now = set.moves[0].transform.localPosition;
                Assert.NotEqual(spark, now);
                // After 0.2 s the spark must have moved yet still lie on the outline: |x| equals
                // 80 or |y| equals 30 within 0.01.
                Assert.True(Mathf.Abs(Mathf.Abs(now.x) - 80f) < 0.01f || Mathf.Abs(Mathf.Abs(now.y) - 30f) < 0.01f, "spark on the button's edge");

                // the gold pile sparkles; the tip pops back to its size; the coins fall and go, the shine grows and fades
                var sparkle = dialog.Find("GoldTop").GetComponent<UIEffect_Particle_Load>();
                Assert.True(sparkle.goEffect.activeSelf);
                // The loader's effectSet must be the component on its own goEffect, not a separate
                // instance.
                Assert.Same(sparkle.goEffect.GetComponent<UIEffect_Particle_Set>(), sparkle.effectSet);
                Assert.True(sparkle.effectSet.isPlaying);
                Transform tip = dialog.Find("ChangeTip");
                Assert.Equal(Vector3.one, tip.localScale);
                Assert.True(tip.GetComponent<UIWidget>().alpha > 0.95f, "tip faded in");
                Assert.True(game.RunUntil(() => !dialog.Find("Coins").gameObject.activeSelf && !dialog.Find("Shine").gameObject.activeSelf, 2), "coins and shine gone");
                // The shine is checked after deactivation, so it keeps the 1.2 scale it grew to.
                Assert.Equal(new Vector3(1.2f, 1.2f, 1f), dialog.Find("Shine").localScale);

                // closing fades it out (no shrinking), the glow hides at once, taps wait again
                Game.Back("GoldDialog");
                // Closing plays the same effect component again, so IsPlaying turns true at once.
                Assert.True(effect.IsPlaying);
                Assert.False(glow.activeSelf);
                Assert.Equal(0, ClickMask());
                Frames(0.1f);
                // Scale still one while alpha is strictly between 0 and 1 shows the close only
                // fades.
                Assert.Equal(Vector3.one, dialog.localScale);
                Assert.InRange(dialog.GetComponent<UIWidget>().alpha, 0.01f, 0.99f);
                Assert.True(game.RunUntil(() => !dialog.gameObject.activeSelf, 2), "dialog closed");
                // Once closed, the background alpha is back to 0 and taps are accepted again.
                Assert.Equal(0f, background.alpha);
                Assert.NotEqual(0, ClickMask());
            }
        }

        [Fact]
        public void On_the_gem_page_the_order_lights_run_round_each_order_and_stay_inside_the_list()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                BaseListItem row = GemOrder(game);
                Transform light = row.transform.Find("Light");
                // The light counts as loaded only once TopLeft has children, its spawned spark.
                Assert.True(game.RunUntil(() => light.gameObject.activeSelf && light.Find("TopLeft").childCount > 0, 2), "order light loaded");

                // two sparks go round the order's frame (200 x 260) from opposite corners
                var topLeft = light.Find("TopLeft").GetComponent<MoveByPolygon>();
                var bottomRight = light.Find("BottomRight").GetComponent<MoveByPolygon>();
                // Indices 0 and 2 are opposite corners of a frame whose corners are at x ±100 and
                // y ±130; BottomRight starts where TopLeft reaches halfway round.
                Assert.Equal(new Vector3(-100, 130, 0), topLeft.Polygon[0]);
                Assert.Equal(new Vector3(100, -130, 0), topLeft.Polygon[2]);
                Assert.Equal(new Vector3(100, -130, 0), bottomRight.Polygon[0]);
                Assert.Equal(new Vector3(-100, 130, 0), bottomRight.Polygon[2]);

                // the spark's particles are drawn above the list's panel and only inside the dialog's frame (TopPos .. DownPos)
                var fx = light.GetComponent<UIEffectDiamondLoad>();
                var rect = fx.goEffect.GetComponent<UIEffectParticleShowRect>();
                // The rect holds the dialog's own topPos and downPos transforms by reference, so
                // moving them moves the clip bounds.
                Assert.Same(DiamondDialog.instance.topPos, rect.topLeft);
                Assert.Same(DiamondDialog.instance.downPos, rect.bottomRight);
                // Two above the frame panel's starting queue puts the particles over that panel's
                // widgets.
                Assert.Equal(row.transform.Find("Frame").GetComponent<UIWidget>().panel.startingRenderQueue + 2, rect.m_System.GetComponent<Renderer>().material.renderQueue);
                // GetParticles copies at most the buffer's 100 particles and returns how many it
                // wrote.
                var particles = new ParticleSystem.Particle[100];
                bool hiddenAbove = false, shownBelow = false;
                // At most 90 frames are sampled, ending early once both cases have been seen.
                for (int i = 0; i < 90 && !(hiddenAbove && shownBelow); i++)
                {
                    Launcher.Frame();
                    int n = rect.m_System.GetParticles(particles);
                    if (n == 0)
                        continue;
                    // The 0.0001 tolerance makes an emitter exactly on the top line count as
                    // neither above nor below; both checks use topPos, not downPos.
                    bool above = rect.m_System.transform.position.y > DiamondDialog.instance.topPos.position.y + 0.0001f;
                    bool below = rect.m_System.transform.position.y < DiamondDialog.instance.topPos.position.y - 0.0001f;
                    if (above)
                        hiddenAbove |= particles.Take(n).All(p => p.color.a == 0);
                    else if (below)
                        shownBelow |= particles.Take(n).Any(p => p.color.a > 0);
                }
                Assert.True(hiddenAbove, "particles above the frame's top are hidden");
                Assert.True(shownBelow, "particles inside are drawn");

                // the sparkle over the list is clipped as the list's panel clips
                UIPanel list = DiamondDialog.instance.showDiamond.scrollContent.GetComponent<UIPanel>();
                Material sparkle = DiamondDialog.instance.transform.Find("Diamond/DiamondInfo/Sparkle").GetComponent<Renderer>().material;
                Vector4 cr = list.drawCallClipRange;
                // Expected vector from the panel's clip range (x,y,z,w): for (0,100,200,400) it is
                // (0, -0.25, 0.005, 0.0025).
                Assert.Equal(new Vector4(-cr.x / cr.z, -cr.y / cr.w, 1f / cr.z, 1f / cr.w), sparkle.GetVector("_ClipRange0"));

                // scrolled up out of the list's clip, the light goes; back in, it comes again
                var scroll = list.GetComponent<UIScrollView>();
                // Moving the content up 500 units takes the order row out of the panel's clip, and
                // one frame lets the light react.
                scroll.MoveRelative(new Vector3(0, 500, 0));
                Launcher.Frame();
                Assert.False(light.gameObject.activeSelf);
                // The range is read again after the move, so the comparison uses the panel's
                // current clip.
                cr = list.drawCallClipRange;
                Assert.Equal(new Vector4(-cr.x / cr.z, -cr.y / cr.w, 1f / cr.z, 1f / cr.w), sparkle.GetVector("_ClipRange0"));
                scroll.MoveRelative(new Vector3(0, -500, 0));
                Launcher.Frame();
                // Moving back by the same 500 units restores the row and its light.
                Assert.True(light.gameObject.activeSelf);
            }
        }

        [Fact]
        public void Vip_frame_glow_scales_with_the_avatar_the_vip_level_up_celebrates_and_the_menu_sky_drifts()
        {
            using (var game = new Game())
            {
                game.EnterGame();

                // the town's clouds drift: their texture offset grows with time
                // (the clouds' shared material, the river its own copy)
                var clouds = GameObject.Find("BackGround/Far/Clouds").GetComponent<Renderer>();
                var river = GameObject.Find("BackGround/Near/River").GetComponent<Renderer>();
                Vector2 offset = clouds.sharedMaterial.GetTextureOffset("_MainTex");
                Vector2 flow = river.material.GetTextureOffset("_MainTex");
                // The drift is measured over one second of frames, so the expected values are
                // per-second rates compared to two decimal places.
                Frames(1f);
                Vector2 drift = clouds.sharedMaterial.GetTextureOffset("_MainTex") - offset;
                Assert.Equal(0.05f, drift.x, 2);
                Assert.Equal(0.01f, drift.y, 2);
                Assert.Equal(-0.1f, river.material.GetTextureOffset("_MainTex").y - flow.y, 2);

                // the profile's avatar (drawn at 1.5x) carries the VIP glow, its particles 1.5x their size
                Launcher.Press("UI/Menu/MainMidTopBoard/PlayerInfo");
                Transform icon = null;
                // The ?. keeps the condition null until the dialog exists; more than three
                // children under Icon is the sign that the glow has loaded.
                Assert.True(game.RunUntil(() => (icon = Object.FindObjectOfType<PlayerInfoDialog>()?.transform.Find("Icon")) != null && icon.childCount > 3, 5), "vip glow loaded");
                var glow = icon.GetComponentInChildren<UIEffect_Vip>();
                Assert.True(glow.gameObject.activeInHierarchy);
                // 1.5 times the base size of 0.8 gives an expected startSize of 1.2, to three
                // decimals.
                Assert.Equal(1.5f * 0.8f, glow.par.startSize, 3);
                Game.Back("PlayerInfoDialog");

                // VIP level up: fireworks burst over the town while the dialog shows, its banner's light slides
                com.cyvezo.SDKManager.SetPaidForTests(true);
                try
                {
                    // GemOrder reopens the gem page, and clicking the 60-gem row completes a
                    // purchase, which raises the VIP level.
                    UICamera.Notify(GemOrder(game).gameObject, "OnClick", null);
                    Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.VIPUp, 10), "vip up");
                }
                finally
                {
                    com.cyvezo.SDKManager.SetPaidForTests(false);
                }
                var fireworks = BackgroundRoot.instance.celebrateEffect;
                Assert.True(fireworks.gameObject.activeSelf);
                Transform vipUp = Object.FindObjectOfType<VIPUpDialog>().transform;
                var shine = vipUp.Find("Shine").GetComponent<UITexture>();
                // it grows in from nothing (no fading)
                Assert.True(vipUp.GetComponent<UIEffectDialog>().IsPlaying);
                Launcher.Frame();
                // After a single frame the dialog is at most half size, so it grows from near
                // zero.
                Assert.InRange(vipUp.localScale.x, 0.01f, 0.5f);
                Frames(0.5f);
                Assert.Equal(Vector3.one, vipUp.localScale);
                Assert.Equal(1f, vipUp.GetComponent<UIWidget>().alpha);
                // The burst must hold 4 to 6 sparks, each within ±5 in x and ±2 in y of the
                // fireworks root.
                Assert.InRange(fireworks.transform.childCount, 4, 6);
                foreach (Transform spark in fireworks.transform)
                {
                    Assert.InRange(spark.localPosition.x, -5f, 5f);
                    Assert.InRange(spark.localPosition.y, -2f, 2f);
                }
                // uv from (1,1) to (-1,-1), once round a second
                float x = shine.uvRect.x;
                Frames(0.2f);
                // Over 0.2 s the uv x must drop by 2 × 0.5 × 0.2 = 0.2; if it starts at 0.6, it
                // should read 0.4.
                Assert.Equal(x - 2f * 0.5f * 0.2f, shine.uvRect.x, 2);
                // x and y stay equal, so the light slides diagonally.
                Assert.Equal(shine.uvRect.x, shine.uvRect.y, 3);

                // it closes at once, and the fireworks stop with it
                Game.Back("VIPUpDialog");
                // Back hides the dialog and the fireworks immediately, with no close animation.
                Assert.False(vipUp.gameObject.activeSelf);
                Assert.False(fireworks.gameObject.activeSelf);
                Launcher.Frame();
                // The sparks are removed one frame later, so the root has no children left.
                Assert.Equal(0, fireworks.transform.childCount);
            }
        }

        [Fact]
        public void A_tap_sparkles_where_the_finger_lands_and_keeps_playing_while_the_battle_is_paused()
        {
            using (var game = new Game())
            {
                StartLevel(game, 101);
                var touch = Object.FindObjectOfType<UIEffect_Touch>();
                // Before any tap, the sparkle is stopped.
                Assert.True(touch.particle.isStopped);

                Vector3 tap = new Vector3(300, 200, 0);
                Engine.SetMousePosition(tap);
                // The button is held for exactly one frame, then released.
                Engine.SetMouseButton(0, true);
                Launcher.Frame();
                Engine.SetMouseButton(0, false);
                Vector3 world = MainNGUICamera.instance.GetComponent<Camera>().ScreenToWorldPoint(tap);
                // The expected position is the tap's screen point mapped through the UI camera,
                // with z forced to 0.
                Assert.Equal(new Vector3(world.x, world.y, 0), touch.particle.transform.position);
                Assert.True(touch.particle.isPlaying);
                // The ignore component stays disabled while the battle runs.
                Assert.False(touch.ignore.enabled);

                // paused (time stands), the sparkle runs on real time
                UICamera.Notify(game.Find(Play + "Pause"), "OnClick", null);
                Launcher.Frame();
                // Pausing enables the ignore component.
                Assert.True(touch.ignore.enabled);
                float t = touch.particle.time;
                Launcher.Frame();
                // The particle time still advances over one frame while paused, so it runs on
                // unscaled time.
                Assert.True(touch.particle.time > t, "sparkle runs while paused");

                UICamera.Notify(Object.FindObjectOfType<ContinueButton>().gameObject, "OnClick", null);
                Launcher.Frame();
                // Continuing disables the ignore component again, and the sparkle keeps playing.
                Assert.False(touch.ignore.enabled);
                Assert.True(touch.particle.isPlaying);
            }
        }

        // a patch update: the VIP button's glow handler, replaced, also rests the gold pile's sparkle while the dialog animates
        private const string SparklePatch =
            "return {\n" +
            "    { CS.UI.UIEffect_Button_Load, 'OnUIEffectPlay', function(self, isPlay)\n" +
            "        self.goEffect:SetActive(not isPlay)\n" +
            "        self.transform.parent:Find('GoldTop'):GetComponent('UIEffect_Particle_Load'):Set(not isPlay)\n" +
            "    end },\n" +
            "}\n";

        [Fact]
        public void A_lua_patch_rests_the_gold_sparkle_while_the_gold_dialog_animates()
        {
            // The path is kept outside the setup callback so the file can be deleted at the end.
            string patchFile = null;
            using (var game = new Game(save =>
            {
                // The callback receives the save folder, and the patch goes under
                // patch/LuaScript/Patches.lua there.
                patchFile = System.IO.Path.Combine(save, "patch", "LuaScript", "Patches.lua");
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(patchFile));
                System.IO.File.WriteAllText(patchFile, SparklePatch);
            }))
            {
                game.EnterGame();
                OpenGoldDialog(game);
                Assert.True(game.RunUntil(() => GoldDialog.instance != null && GoldDialog.instance.gameObject.activeInHierarchy, 5));
                var effect = GoldDialog.instance.GetComponent<UIEffectDialog>();
                var sparkle = GoldDialog.instance.transform.Find("GoldTop").GetComponent<UIEffect_Particle_Load>();
                Assert.True(game.RunUntil(() => !effect.IsPlaying, 2), "open animation ends");
                // When the open effect ends, the patched handler receives false and calls
                // Set(true), so the sparkle plays.
                Assert.True(sparkle.effectSet.isPlaying);

                Game.Back("GoldDialog");
                // Closing starts the dialog effect, and the handler's Set(false) stops the sparkle
                // within the same call.
                Assert.False(sparkle.effectSet.isPlaying);
                Assert.True(game.RunUntil(() => !GoldDialog.instance.gameObject.activeSelf, 2), "dialog closed");
                // the patch removed, a reset of the Lua module drops it
                System.IO.File.Delete(patchFile);
                // ResetData runs inside the using block, after the file is gone, so the module
                // reloads without the patch.
                Client.ModLua.ResetData();
            }
        }
    }
}
