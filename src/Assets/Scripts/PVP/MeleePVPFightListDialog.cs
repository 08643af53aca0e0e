/*
 * Shows the heroes of one melee player. On enable it takes the hero list and the player handed
 * over through UIInfo and fills the list a moment later; on disable it clears both UIInfo slots.
 * List items read NowFightHeroIndex through the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class MeleePVPFightListDialog : MonoBehaviour
    {
        public static MeleePVPFightListDialog instance;
        public AdvenceListContent scrollContent;

        private void Awake()
        {
            instance = this;
        }

        private List<HeroInfo> heros;
        private FakeMeleePlayer player;

        private void OnEnable()
        {
            heros = UIInfo.ShowPVPHeros;
            player = UIInfo.ShowPVPPlayer;

            Invoke("UpdatePhrases", 0.01f);
        }

        private void OnDisable()
        {
            scrollContent.ClearData();
            // Clearing the handover slots means a later open without new values shows an empty
            // list, because UpdatePhrases returns on a null list.
            UIInfo.ShowPVPHeros = null;
            UIInfo.ShowPVPPlayer = null;
        }

        public void UpdatePhrases()
        {
            if (heros == null)
            {
                return;
            }
           
            List<object> tempList = new List<object>();
            for (int i = 0; i < heros.Count; i++)
            {
                tempList.Add(heros[i]);
            }

            scrollContent.setData(tempList);
        }

        public int NowFightHeroIndex
        {
            get
            {
                // Returns -1 when no player was handed over, and items then fall back to each
                // hero's own dead flag.
                return player == null ? -1 : player.NowHeroIndex;
            }
        }
    }
}
