/*
 * Binds one ranking-list row to an enemy entry. It shows the player icon with the server name
 * appended, win count, score and grade icon, plus either a top-rank sprite with a halo or a plain
 * ranking number.
 */
using GameClient;
using UI;
using UnityEngine;

namespace UI
{
    public class RankListItem : BaseListItem
    {
        public CommonPlayerIcon playerIcon;
        public UISprite[] labTopThree;
        public UILabel[] labRanking;
        public UILabel integral;
        public UILabel VicNum;
        public UISprite Grade;
        public GameObject goHalo;
        private GameClient.GloryEnemy data;
        
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // A different object reference rebinds the row, and the same reference still redraws
            // through RefreshData, so the row is repainted either way.
            if (data != (GameClient.GloryEnemy)obj)
            {
                data = (GameClient.GloryEnemy)obj;
                SetItemData();
            }
            else
            {
                RefreshData();
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData();
        }

  

        void OnClick()
        {
            PlayerSimpleInfoDialog.Show(data);
        }

        private void SetItemData()
        {
            playerIcon.SetData(data);
            playerIcon.labName.text += "[" + data.ServerName + "]";
            VicNum.text = data.WinCount.ToString();
            integral.text = data.Score.ToString();
            // Grade is 1-based, so grade 1 reads GloryList[0].
            var glory = GameClient.Client.Glory.GloryList[data.grade -1];
            var icon = glory.Icon;
            Grade.atlas = UIData.GetUIAtlas(icon.AtlasName);
            Grade.spriteName = icon.SpriteName;
            // Rankings up to the number of top sprites use those sprites; with three sprites,
            // ranking 2 shows only labTopThree[1]. A ranking of 0 or below also takes this branch
            // and leaves every sprite hidden.
            if (data.Ranking <= labTopThree.Length)
            {
                if (!goHalo.activeSelf)
                {
                    goHalo.SetActive(true);
                }
                labRanking[0].alpha = 0;
                for (int i = 0; i < labTopThree.Length; i++)
                {
                    if (i + 1 == data.Ranking)
                    {
                        labTopThree[i].alpha = 1;
                    }
                    else
                    {
                        labTopThree[i].alpha = 0;
                    }
                }
            }
            else
            {
                if (goHalo.activeSelf)
                {
                    goHalo.SetActive(false);
                }
                // Only the first ranking label has its alpha toggled, but every ranking label
                // receives the number.
                labRanking[0].alpha = 1;
                for (int i = 0; i < labTopThree.Length; i++)
                {
                    labTopThree[i].alpha = 0;
                }
                for (int i = 0; i < labRanking.Length; i++)
                {
                    labRanking[i].text = data.Ranking.ToString();
                }
            }
        }
    }
}
