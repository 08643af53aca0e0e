/*
 * List row for the guild leaderboard. Each entry arrives as an object and is cast to GuildInfo; a
 * new entry is stored and drawn, and the same entry again goes through RefreshData, which also
 * redraws it. Drawing sets the guild icon, name, level, ID and the same top-three-or-number rank
 * display as BaseRankingItem. A click stores the guild in UIInfo.ShowGuildInfo and then opens the
 * guild info tip.
 */
using UnityEngine;

using GameClient;
namespace UI
{
    public class GuildRankingItem : BaseListItem
    {
        public UISprite sprIcon;
        public UILabel labLevel;
        public UILabel labName;
        public UILabel labID;
        public UISprite[] labTopThree;
        public UILabel[] labRanking;
        public GameObject goHalo;

        private GuildInfo data;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // This is a reference comparison; the cast throws if obj is not a GuildInfo.
            if (data != (GuildInfo)obj)
            {
                data = (GuildInfo)obj;
                SetItemData();
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData();
        }

        private void OnClick()
        {
            UIInfo.ShowGuildInfo = data;
            DialogRootController.instance.ShowDialog(DialogType.GuildInfoTip, false);
        }

        void SetItemData()
        {
            sprIcon.atlas = UIData.GetUIAtlas(data.Icon.Content.AtlasName);
            sprIcon.spriteName = data.Icon.Content.SpriteName;

            labName.text = data.Name;
            labLevel.text = data.Level.ToString();
            labID.text = "公会ID：" + data.ID;
            // labRanking needs at least one element, since labRanking[0] is set in both branches.
            // Ranks above labTopThree.Length have the number written into every labRanking label.
            if (data.Ranking <= labTopThree.Length)
            {
                if (!goHalo.activeSelf)
                {
                    goHalo.SetActive(true);
                }
                labRanking[0].alpha = 0;
                for (int i = 0; i < labTopThree.Length; i++)
                {
                    labTopThree[i].alpha = i + 1 == data.Ranking ? 1 : 0;
                }
            }
            else
            {
                if (goHalo.activeSelf)
                {
                    goHalo.SetActive(false);
                }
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
