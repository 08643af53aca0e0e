/*
 * Base row for player leaderboards: it keeps the PlayerInfo it was given, fills the player icon
 * and shows the rank either as a top-three sprite with a halo or as a number. A click opens the
 * chat player-info dialog for the stored player.
 */
using GameClient;
using UnityEngine;
namespace UI
{
    public class BaseRankingItem : BaseListItem
    {
        public CommonPlayerIcon playerIcon;
        public UISprite[] labTopThree;
        public UILabel[] labRanking;
        public GameObject goHalo;
        private PlayerInfo info;
        public virtual void SetItemData(PlayerInfo _info, int _ranking)
        {
            if (_info == null)
            {
                return;
            }
            info = _info;
            playerIcon.SetData(_info);

            // With three sprites, rank 2 shows only labTopThree[1] and hides the number. Ranks of
            // zero or less also take this branch and show the halo with no sprite.
            if (_ranking <= labTopThree.Length)
            {
                if (!goHalo.activeSelf)
                {
                    goHalo.SetActive(true);
                }
                labRanking[0].alpha = 0;
                for (int i = 0; i < labTopThree.Length; i++)
                {
                    labTopThree[i].alpha = i + 1 == _ranking ? 1 : 0;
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
                    labRanking[i].text = _ranking.ToString();
                }
            }
        }

        public virtual void OnClick()
        {
            UIInfo.ShowChatWindowIndex = 2;
            UIInfo.ShowChatPlayerInfoDialog(info);
        }
    }
}
