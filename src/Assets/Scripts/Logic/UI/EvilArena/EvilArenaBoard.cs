/*
 * Fills an evil-arena panel from shared client state each time the object is enabled. It shows the
 * current defender's avatar, name and reign time, and the player's challenge count. It then makes
 * one of two widgets visible by alpha: the reward widget when the player is the champion, the buff
 * list otherwise. The reward component's flag is set to match. selfInfo is cached in Start, which
 * Unity runs after the first OnEnable, so SetData reads the client directly rather than through
 * that field.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI {
    public class EvilArenaBoard : MonoBehaviour {

        public UISprite DefenderImg;
        public UILabel DefenderName;
        public UILabel DefenderTime;
        public UILabel ChallengeTimes;

        public AdvenceListContent BuffList;
        public UILabel TipInfo;

        public UIWidget widgetBuff;
        public UIWidget widgetReward;

        GameClient.EvilArenaInfo selfInfo;
        void Start()
        {
            selfInfo = GameClient.Client.EvilArena.EvilArenaInfo;
        }

        void Update()
        {
        }

        void OnEnable()
        {
            SetData();
        }

        void OnDisable()
        {
        }

        void StartGame()
        {
            selfInfo.StartGame(null);
        }

        void SetData()
        {
            // The sprite name comes from the client icon table, looked up by the defender's avatar
            // ID.
            DefenderImg.spriteName = GameClient.Client.Icon[ GameClient.Client.EvilArena.EnemyPlayers.AvatarID].SpriteName;
            DefenderName.text = GameClient.Client.EvilArena.EnemyPlayers.Nickname;
            DefenderTime.text = UI.CommonUtil.GetDayOrTime(GameClient.Client.EvilArena.EnemyPlayers.ReignTime);
            ChallengeTimes.text = GameClient.Client.EvilArena.EvilArenaInfo.PlayTimes.ToString();

            if (GameClient.Client.EvilArena.EvilArenaInfo.IsChampion)
            {
                // Alpha only changes visibility, so both widgets stay active; the IsEnabel flag on
                // the reward component is switched alongside in each branch.
                widgetBuff.alpha = 0;
                widgetReward.alpha = 1;
                widgetReward.gameObject.GetComponent<GameClient.EvilArenaRewardData>().IsEnabel = true;
            }
            else
            {
                widgetBuff.alpha = 1;
                widgetReward.alpha = 0;
                SetBuffList(GameClient.Client.EvilArena.GetBuffList());
                widgetReward.gameObject.GetComponent<GameClient.EvilArenaRewardData>().IsEnabel = false;
            }
        }

        void SetBuffList(List<GameClient.BossBuff> buffList)
        {
            // Each buff is copied into a List<object>, the list type handed to BuffList.setData;
            // an empty buff list yields an empty list.
            var colum = new List<object>();
            foreach (var data in buffList)
            {
                colum.Add(data);
            }
            BuffList.setData(colum);
        }

    }

}
