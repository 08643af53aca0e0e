/*
 * Runs one battle scene: on Awake it reads the client's game mode, picks the matching GameModeBase
 * and forwards the Unity lifecycle calls to it. Update adds up play time and counts the round
 * timer down, calling GameTimeUp at zero. Win, fail and time-up share GameOver, which fades audio,
 * holds every character, stops the timer and sets gameIsOver so only the first outcome counts;
 * each then schedules the mode's delayed hook with Invoke. Hold, pause and auto-play changes are
 * passed on to the mode.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameClient;
using HeavyDutyInspector;


namespace Game
{
	/// <summary>
    /// 游戏管理类
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy.
        /// </summary>
        public static GameManager ins;

        [ComplexHeader("结束动画曲线", Style.Box, Alignment.Center, ColorEnum.Blue, ColorEnum.Gray)]
        public float delayTime = 1f;            //过场界面延时
        public AnimationCurve timeScaleCurve;
        public float timeScaleTime;
        public AnimationCurve fovCurve;
        public float fovTime;
        public AnimationCurve failCurve;
        public float failCurveTime;

        [NonSerialized]
        public bool NotInBattle;                //副本中是否战斗中
        public float TimeScale = 1;             //current GameSpeed
        private bool _autoFindPath;             
        private bool _autoUseSkill;             //是否开启自動戰鬥
        private float _totalTime = 0;            //累积的游戏时间
        /// <summary>
        /// Remaining round seconds; the default 90 is replaced through AreaTime or ResetTimer.
        /// </summary>
        private float time=90;
        /// <summary>
        /// While set, the countdown, TotalTime and the update callback all stop.
        /// </summary>
        private bool pauseTime;                 //暂停计时器
        [NonSerialized]
        public bool holdGame;
        public static bool IsOnline;			//是否联网
        public bool gameStarted;
        public bool gameIsOver;

        /// <summary>
        /// Start as empty lambdas so Update and OnGUI can invoke them without null checks.
        /// </summary>
        public System.Action update = () => { };
        public System.Action onGUI = () => { };

        private GameClient.GameMode _gameMode;

        private GameModeBase _gameModeBase;

        /// <summary>
        /// The setter changes both the stored TimeScale and Unity's Time.timeScale; the getter
        /// compares TimeScale with the boost value.
        /// </summary>
        public bool IsBoostingGame
        {
            set
            {
                if (value)
                {
                    TimeScale = Client.Game.BoostTimeScale;
                    Time.timeScale = TimeScale;
                }
                else
                {
                    TimeScale = 1f;
                    Time.timeScale = TimeScale;
                }
            }
            get
            {
                return TimeScale == Client.Game.BoostTimeScale;
            }
        }

        public bool AutoFindPath
        {
            get { return _autoFindPath; }
            set
            {
                _autoFindPath = value;
                // Needs Awake to have chosen _gameModeBase first.
                _gameModeBase.OnAutoFindPathChange(value);
            }
        }

        public bool AutoUseSkill
        {
            get { return _autoUseSkill; }
            set
            {
                _autoUseSkill = value;
                _gameModeBase.OnAutoUseSkillChange(value);
                // Turning auto skills on or off also sets auto path finding, so the mode gets both
                // notifications.
                AutoFindPath = value;
            }
        }

        public float TotalTime
        {
            private set
            {
                _totalTime = value;
            }
            get
            {
                return _totalTime;
            }
        }

        public float AreaTime
        {
            set
            {
                time = value;
            }
            get
            {
                return time;
            }
        }

        public GameModeBase gameModeBase
        {
            get { return _gameModeBase; }
        }

        public GameClient.GameMode GameMode
        {
            private set { _gameMode = value; }
            get { return _gameMode; }
        }


        void Awake()
        {
            ins = this;
            GameMode = Client.Game.Mode;

            //选择游戏模式
            _gameModeBase = GameModeBase.ChooseGameMode(this, GameMode);
            _gameModeBase.Awake();
        }

        void Start()
        {
            TotalTime = 0;

            _gameModeBase.Start();
        }

        void OnGUI()
        {
            onGUI();
            _gameModeBase.OnGUI();
        }


        void OnDestroy()
        {
            _gameModeBase.OnDestroy();
            ins = null;
        }

		/// <summary>
		/// 副本计时器
		/// </summary>
        void Update()
		{	
			// The mode updates every frame even while the timer is paused.
			_gameModeBase.Update();

		    if (!pauseTime)
		    {
		        TotalTime += Time.deltaTime;

				//在线联机下，根据unscaledDeltaTime，正常计算时间
				time -= IsOnline ? Time.unscaledDeltaTime : Time.deltaTime;

		        if (time <= 0)		//副本时间到
		        {
		            GameTimeUp();
		            pauseTime = true;
		        }
		        // Runs after the time-up check in the same frame, and only while the timer is
		        // running.
		        update();
		    }
		}

		/// <summary>
		/// 暂停计时器
		/// </summary>
        public void PauseTimer()
        {
            pauseTime = true;
        }

		/// <summary>
		/// 恢复计时器
		/// </summary>
        public void ResumeTimer()
        {
            pauseTime = false;
        }

		/// <summary>
		/// 重设计时器
		/// </summary>
        public void ResetTimer()
        {
            // Restores the full limit but leaves the timer paused if it was.
            time = Client.Game.TimeLimit;
        }

		/// <summary>
		/// 暂停游戏
		/// </summary>
        public void HoldGame()
		{
			holdGame = true;

		    // Holds every character the CharacterManager tracks before the mode's own hold runs.
		    foreach (List<CharacterCom> comList in CharacterManager.allCharacters.Values)
		    {
		        foreach (CharacterCom characterCom in comList)
		        {
		            characterCom.characterState.Hold();    
		        }            
		    }
		    
			_gameModeBase.HoldGame();
		}

		/// <summary>
		/// 继续游戏
		/// </summary>
        public void ResumeHoldGame()
		{
			holdGame = false;

            foreach (List<CharacterCom> comList in CharacterManager.allCharacters.Values)
            {
                foreach (CharacterCom characterCom in comList)
                {
                    characterCom.characterState.UnHold();    
                }              
            }

			_gameModeBase.ResumeHoldGame();
		}

		/// <summary>
		/// 所有模式的 暂停游戏
		/// </summary>
        public void PauseGame()
        {
            _gameModeBase.PauseGame();
        }

		/// <summary>
		/// 所有模式的 继续游戏
		/// </summary>
        public void ResumeGame()
        {
            _gameModeBase.ResumeGame();
        }

		/// <summary>
		/// 游戏胜利
		/// </summary>
        public void GameWin(CharacterCom c = null)
        {
            // Only the first outcome counts: a time-up in the frame after the last enemy dies is
            // ignored.
            if (gameIsOver)
            {
                return;
            }

            GameOver();
            // Invoke counts delayTime in scaled time, so the time-scale curve the mode starts
            // changes the real wait.
            Invoke("WinDelay", delayTime);

            _gameModeBase.GameWin(c);
        }

        void WinDelay()
        {
            _gameModeBase.GameWinDelay();
        }


		/// <summary>
		/// 游戏失败
		/// </summary>
        public void GameFail()
        {
            if (gameIsOver)
            {
                return;
            }

            GameOver();
            Invoke("FailDelay", delayTime);

            _gameModeBase.GameFail();
        }

        void FailDelay()
        {
            _gameModeBase.GameFailDelay();
        }

		/// <summary>
		/// 游戏超时
		/// </summary>
        public void GameTimeUp()
        {
            if (gameIsOver)
            {
                return;
            }

            GameOver();
            // Time-up schedules its follow-up with zero delay, so it is reported without the
            // delayTime pause.
            Invoke("TimeUpDelay", 0f);

            _gameModeBase.GameTimeUp();
        }

        void TimeUpDelay()
        {
            _gameModeBase.GameTimeUpDelay();
        }

		/// <summary>
		/// 结束游戏
		/// </summary>
        private void GameOver()
		{
            SceneAudioController.FadeOutAll();

            HoldGame();

            // Stopping the timer here also keeps Update from calling GameTimeUp again.
            pauseTime = true;
			gameIsOver = true;
        }

		/// <summary>
		/// 关闭场景
		/// </summary>
        public void OnCloseGame()
        {
            LTHCamera.instance.gameObject.GetComponent<Camera>().enabled = false;
            // A disabled behaviour gets no further Update or OnGUI calls, so the timer and
            // callbacks stop.
            enabled = false;

            _gameModeBase.OnCloseGame();
        }

        public void OnLoadFinish()
        {
            _gameModeBase.OnLoadFinish();
        }

        public void OnStartGame()
        {
            _gameModeBase.OnStartGame();
        }

    }

}
