/*
 * When the board is enabled, a coroutine waits one frame and then fills the labels once from
 * Client.Glory: the history score, the current score and the grade icon. It then shows either the
 * rise label or the drop label with the size of the score change against info.OldScore, and ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameClient;


namespace UI
{
   public class GloryBestRankingBoard : MonoBehaviour
    {

        public UILabel labHistoryRanking;  /// 显示荣耀历史排名的label
        public UILabel labNowRanking;      /// 显示当前荣耀积分排名的label
        public UILabel labAddRanking;      /// 显示上升积分情况的label
        public UILabel labDeleteRanking;   /// 显示下降积分情况的label
        public UISprite Grade;

        /// <summary>
        /// 每次激活时会调用
        /// </summary>
        public void OnEnable()
        {
            StartCoroutine(UpdateInfo());
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        public IEnumerator UpdateInfo()
        {
            while (true)
            { 
                yield return 0;
                GloryInfo info = Client.Glory.GloryInfo;
                // A HistroyScore of zero or less shows fixed text. Otherwise the label shows
                // info.OldHistroyScore, not HistroyScore.
                labHistoryRanking.text = (Client.Glory.HistroyScore <= 0 ? "无" : (info.OldHistroyScore) + "");
                labNowRanking.text = Client.Glory.Score.ToString();
                // Example: Score 1250 and OldScore 1200 give 50, so labAddRanking shows 50; Score
                // 1150 gives -50, so labDeleteRanking shows 50.
                int AddRanking = (int)Client.Glory.Score - info.OldScore;      /// 比上一场荣耀战上涨了多少分
                Client.Glory.GetGrade((int)Client.Glory.Score);
                // The index is Grade minus one, so grade 1 reads GloryList[0]; Grade is expected
                // to be at least 1.
                GloryData glroyData = Client.Glory.GloryList[(int)Client.Glory.Grade - 1];
                SpriteData spriteData = glroyData.Icon;
                Grade.atlas = UIData.GetUIAtlas(spriteData.AtlasName);
                Grade.spriteName = spriteData.SpriteName;
                // Both labels are hidden first, so a difference of 0 shows neither.
                labAddRanking.gameObject.SetActive(false);
                labDeleteRanking.gameObject.SetActive(false);
                if (AddRanking > 0)
                {
                    labAddRanking.gameObject.SetActive(true);
                    labAddRanking.text = Mathf.Abs(AddRanking) + "";
                }
                else if (AddRanking < 0)
                {
                    labDeleteRanking.gameObject.SetActive(true);
                    labDeleteRanking.text = Mathf.Abs(AddRanking) + "";
                }

                // The loop body runs once: after its single frame of waiting, the coroutine ends
                // here.
                yield break;
            }

        }
    }
}
