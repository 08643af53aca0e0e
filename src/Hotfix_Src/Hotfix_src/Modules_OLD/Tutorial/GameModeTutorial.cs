/*
 * Tutorial mode that extends the campaign mode. Ins is set in Awake and cleared in OnDestroy.
 * SkipTutorial ends the game as a win for the currently controlled hero.
 */
using Game;

namespace Tutorial
{
    /// <summary>
    /// 新手教学关：按大冒险关卡的方式沿路线逐区刷出敌人；可跳过(直接按胜利结束)
    /// </summary>
    public class GameModeTutorial : GameModeCampaign
    {
        /// <summary>
        /// Hides the base Ins, so code that asks for GameModeTutorial gets this typed reference.
        /// The base Awake still runs first.
        /// </summary>
        public static new GameModeTutorial Ins { private set; get; }

        public override void Awake()
        {
            base.Awake();
            Ins = this;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Ins = null;
        }

        /// <summary>
        /// 跳过教学：直接按胜利结束
        /// </summary>
        public void SkipTutorial()
        {
            // Skipping after the game has ended would call GameWin a second time.
            if (gameManager.gameIsOver)
            {
                return;
            }
            gameManager.GameWin(Hero.currentControledHero);
        }
    }
}
