/*
 * Holds the state of one battle and drives it from start to close. StartGame resets GameInfo and
 * fills in a time limit, then starts a coroutine that waits for the scene resources and then loads
 * the scene. After loading, OnLoadFinish, ActivateGame and the win, fail and time-up handlers pass
 * work to MapInfo and raise scene events. CloseGame clears the battle fields and returns to the
 * menu scene. Auto-fight and boost flags are stored per mode in a JSON object that InitInfo reads
 * from the local cache and SaveSetting writes back on each change.
 */
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using XPlugin.Update;
using XPlugin.Security;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using UI;
using Game;

namespace GameClient
{
    public class ModGame : ClientModule
    {
        /// <summary>
        /// 游戏进行的模式，由EnterScene决定
        /// </summary>
        [NonSerialized]
        public GameMode Mode;

        /// <summary>
        /// Story，Thief，Arena等剧情模式，联网的就是PVP
        /// </summary>
        [NonSerialized]
        public bool IsOnline;

        /// <summary>
        /// 地图信息
        /// </summary>
        public MapInfo MapInfo;

        /// <summary>
        /// 游戏信息，由战斗场景GameCore处理，收集杀敌金钱经验
        /// </summary>
        public GameInfo GameInfo = new GameInfo();

        /// <summary>
        /// 游戏时间限制
        /// </summary>
        [NonSerialized]
        public int TimeLimit;

        /// <summary>
        /// 技能扫描下次的随机范围
        /// </summary>
        [NonSerialized]
        public float SkillScanInterval_Min;
        /// <summary>
        /// Upper bound of the same range; both bounds and SkillRate stay 0 until InitData fills
        /// them.
        /// </summary>
        [NonSerialized]
        public float SkillScanInterval_Max;

        /// <summary>
        /// 技能概率
        /// </summary>
        [NonSerialized]
        public float SkillRate;

        /// <summary>
        /// 敌人的助战神器的威力，只在PVP和GloryPVP的情况下有用
        /// </summary>
        public ArtifactInfo EnemyArtifact;

        /// <summary>
        /// 游戏设置的JSON对象，用于保存游戏统一的一些选项
        /// </summary>
        private JObject gameSetting = new JObject();

        /// <summary>
        /// 当前加载的场景
        /// </summary>
        private AsyncOperation asyOp = null;

        public MapData MapData
        {
            get
            {
                // Null while no map is set, as after CloseGame or ResetInfo.
                return MapInfo != null ? MapInfo.Data : null;
            }
        }

        /// <summary>
        /// 战斗中的倍速，原本用来加速战斗的，但现在在混战模式被用来调整加速的程度
        /// </summary>
        public float BoostTimeScale
        {
            get
            {
                return Client.System.GetMiscValue<float>("Game.BoostTimeScale");
            }
        }

        /// <summary>
        /// 使用滑动加速跑到下一关的速度倍率
        /// </summary>
        public float RunToNextSpeed
        {
            get
            {
                // Read as an integer setting and widened to float, so this multiplier is always a
                // whole number.
                return Client.System.GetMiscValue<int>("Game.RunToNextSpeed");
            }
        }

        /// <summary>
        /// 获得自动战斗功能的开启
        /// </summary>
        public SystemFunc GetAutoFightFunc()
        {
            // These three modes return null, meaning no unlock function governs auto-fight there;
            // ActivateGame treats null as allowed.
            if (Mode == GameMode.GuildAcross || Mode == GameMode.Mine || Mode == GameMode.Arena)
            {
                return null;
            }

            return Client.FuncMgr.GetFunc("Game.AutoFight");
        }

        /// <summary>
        /// 游戏内是否处于自动战斗状态
        /// </summary>
        public bool IsAutoFight
        {
            get
            {
                // Keyed by the mode's number, e.g. a mode whose value is 3 uses "AutoFight_3", so
                // each mode remembers its own flag; a missing key reads as false.
                return gameSetting["AutoFight_" + (int)Mode].OptBool(false);
            }

            set
            {
                // Writes and saves only when the value changes, so repeated sets do not rewrite
                // the cache file.
                if (IsAutoFight != value)
                {
                    gameSetting["AutoFight_" + (int)Mode] = value;
                    SaveSetting();
                }
            }
        }

        /// <summary>
        /// 获得热血战斗功能的开启
        /// </summary>
        public SystemFunc GetBoostFightFunc()
        {
            return Client.FuncMgr.GetFunc("Game.BoostFight");
        }

        /// <summary>
        /// 游戏内是否处于热血状态
        /// </summary>
        public bool IsBoostFight
        {
            get
            {
                // Same per-mode keying as IsAutoFight, with the "BoostFight_" prefix.
                return gameSetting["BoostFight_" + (int)Mode].OptBool(false);
            }

            set
            {
                if (IsBoostFight != value)
                {
                    gameSetting["BoostFight_" + (int)Mode] = value;
                    SaveSetting();
                }
            }
        }

        /// <summary>
        /// 进入战斗场景
        /// </summary>
        public void StartGame(string sceneName)
        {
            // 游戏中一些信息
            GameInfo.Reset();
            GameInfo.RecodeNowExp();
            GameInfo.MakeExtraEffect();

            // 战斗时间
            if (TimeLimit == 0)
            {
                // Zero means no limit was set for this battle; CloseGame puts it back to 0 so the
                // next battle recomputes it, while a non-zero value set before StartGame is kept.
                TimeLimit = DefaultTimeLimit;
            }

            // 想办法显示一个loading界面
            MainNGUIController.Instance.EnterGameScene();

            // 读取
            StartCoroutine(LoadScene(sceneName));
        }

        /// <summary>
        /// 载入战斗场景
        /// </summary>
        /// <param name="sceneName">Scene name.</param>
        private IEnumerator LoadScene(string sceneName)
        {
            bool ret = false;
            // The callback's argument is ignored; any completion of the resource request lets
            // loading continue.
            UResources.ReqSceneAsync(sceneName, (r) => {
                ret = true;
            });

            // Polls once per frame until the callback above has fired.
            while (!ret)
            {
                yield return null;
            }

            // The scene load starts only after the resources are ready; asyOp keeps the running
            // operation.
            asyOp = SceneManager.LoadSceneAsync(sceneName);
            yield return asyOp;

            // Reached only after the scene load operation has completed.
            MainNGUIController.Instance.StartGame();
        }

        /// <summary>
        /// 即将在战斗场景激活物件前，由CoreController.Awake发出
        /// </summary>
        public void OnLoadFinish()
        {
            // 地图加载完了之后的东西要调用
            if (MapInfo != null)
            {
                // Skipped when no map is set, so the scene can still finish loading without map
                // data.
                MapInfo.OnGameReady();
            }
        }

        /// <summary>
        /// CoreController销毁回收时
        /// </summary>
        public void CloseGame()
        {
            // Must run before MapInfo is cleared below, because it is called on the current map.
            MapInfo.CloseGame();

            // 重置信息
            Mode = GameMode.None;
            GameInfo.ResetAll();
            MapInfo = null;
            IsOnline = false;
            TimeLimit = 0;
            EnemyArtifact = null;

            UIInterface.OnCloseGame();

            // The UI is told the game closed before the menu background scene starts loading.
            MainNGUIController.Instance.LoadSceneAsync(UI.SceneName.MenuBGScene);
        }

        /// <summary>
        /// NPC死时调用，计算掉落相关，返回掉落奖励
        /// </summary>
        public GameReward OnKillEnemy(EnemyDef enemyDef)
        {
            // Drop calculation is left entirely to the map, so MapInfo must be set when an enemy
            // dies.
            return MapInfo.OnKillEnemy(enemyDef);
        }

        /// <summary>
        /// 胜利，clearRank评价分数
        /// </summary>
        public void GameWin(int clearRank)
        {
            // 评价分数
            GameInfo.ClearRank = clearRank;
            
            // ClearRank is already stored when the map handles the win; the end event with the
            // rank and the victory screen follow only if the callback reports true, otherwise
            // nothing is shown.
            MapInfo.GameWin((ret) => {
                if (ret)
                {
                    Client.EventMgr.SendEvent(EventEnum.GameScene_End, Mode, MapData.MapID, clearRank);
                    MainNGUIController.Instance.ShowVictory();
                }
            });
        }

        /// <summary>
        /// 战败
        /// </summary>
        public void GameFail()
        {
            // As in GameWin, but the end event carries rank 0 and the defeat screen is shown only
            // on a true callback.
            MapInfo.GameFail((ret) => {
                if (ret)
                {
                    Client.EventMgr.SendEvent(EventEnum.GameScene_End, Mode, MapData.MapID, 0);
                    MainNGUIController.Instance.ShowDefeat();
                }
            });
        }

        /// <summary>
        /// 游戏时间到
        /// </summary>
        public void GameTimeUp()
        {
            // No callback is passed, so no GameScene_End event is sent from here and the time-up
            // screen is shown without waiting for the map.
            MapInfo.GameFail(null);
            MainNGUIController.Instance.ShowTimeUp();
        }

        /// <summary>
        /// 游戏完全加载好之后调用，激活对话等
        /// </summary>
        public void ActivateGame()
        {
            UIInterface.OnLoadFinish();

            // The start event carries the mode and the map ID and is sent after the UI has been
            // told loading finished.
            Client.EventMgr.SendEvent(EventEnum.GameScene_Start, Mode, MapData.MapID);

            // 自动战斗解锁立刻开启
            if (MapInfo.CanAutoFight)
            {
                var func = Client.Game.GetAutoFightFunc();
                // Both a null function and an unlocked one apply the saved auto-fight flag for
                // this mode.
                if (func == null || func.Unlocked)
                {
                    UIInterface.ToggleAutoAttack(IsAutoFight);
                }
            }
        }

        public override void InitData(DbAccess db)
        {
            // 获取技能概率
            SkillScanInterval_Min = Client.System.GetMiscValue<float>("Game.SkillScanInterval_Min");
            // These values come from misc settings, not from the db argument.
            SkillScanInterval_Max = Client.System.GetMiscValue<float>("Game.SkillScanInterval_Max");
            SkillRate = Client.System.GetMiscValue<float>("Game.SkillRate");
        }

        public override void InitInfo(JObject json)
        {
            // 缓存
            string txt;
            if (CacheFile.Read("GameSetting", out txt))
            {
                // The parsed text replaces whatever gameSetting held; with no cached file an empty
                // object is used.
                gameSetting = JObject.OptParse(txt);
            }
            else
            {
                gameSetting = new JObject();
            }
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public override void ResetInfo()
        {
            Mode = GameMode.None;
            IsOnline = false;
            MapInfo = null;
            // gameSetting stays null after this until InitInfo assigns it again.
            gameSetting = null;
            GameInfo = new GameInfo();
        }

        /// <summary>
        /// 保存游戏设置
        /// </summary>
        private void SaveSetting()
        {
            // 写本地
            CacheFile.Save("GameSetting", gameSetting.ToString());
        }

        /// <summary>
        /// 这个模式的默认时间限制
        /// </summary>
        public int DefaultTimeLimit
        {
            get
            {
                // Glory mode uses its own limit; every other mode, None included, uses the general
                // one.
                switch (Client.Game.Mode)
                {
                    case GameMode.Glory:
                        return Client.System.GetMiscValue<int>("Glory.TimeLimit");
                    default:
                        return Client.System.GetMiscValue<int>("Game.TimeLimit");
                }
            }
        }

        /// <summary>
        /// 获得队伍的助战神器
        /// </summary>
        /// <param name="union"></param>
        public ArtifactInfo GetAllyArtifact(CharacterUnion union)
        {
            // 自己
            if (union == (CharacterUnion)Mathf.Pow(2, 1))
            {
                // Union value 2 (2 to the power 1) returns the player's own artifact.
                return Client.Me.Artifact;
            }

            // 敌人
            if (union == (CharacterUnion)Mathf.Pow(2, 2))
            {
                // Union value 4 (2 to the power 2) returns EnemyArtifact, which CloseGame clears.
                return EnemyArtifact;
            }

            // Any other union value, including 0 or combined values such as 6, gets no artifact.
            return null;
        }
    }
}
