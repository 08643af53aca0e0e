/*
 * Sets the look of a main-menu entrance label from whether the game function behind it is
 * unlocked. On each enable it reads the menu type stored on the linked red point, asks the
 * matching client module for its function's unlocked flag, and then tints the name sprite and
 * shows or hides the red point to match. The state is read only when the object is enabled, so a
 * function that unlocks while the label stays active keeps its old look until the next enable.
 */
using UnityEngine;


namespace UI
{
    public class EntranceName : MonoBehaviour
    {
        /// <summary>
        /// Does two jobs: its menu value chooses which unlock flag to check, and its GameObject is
        /// the badge toggled by the unlock state.
        /// </summary>
        public RedPointMsg redPoint;
        public SpriteRenderer sprName;
        // Use this for initialization
        void Awake()
        {
            // The sprite can be assigned in the inspector; only when it is left empty does the
            // label fall back to the SpriteRenderer on its own GameObject.
            if (sprName == null)
            {
                sprName = GetComponent<SpriteRenderer>();
            }
        }

        void OnEnable()
        {
            CheckMenuFunc();
        }

        void CheckMenuFunc()
        {
            // Each case reads the Unlocked flag of one function on the shared client. Adventure
            // reads the Normal campaign, while Trials and Treasure read the Equipment and Supply
            // trial functions of the same module.
            switch (redPoint.menu)
            {
                case MenuType.NormalStore:
                    SetUIActive(GameClient.Client.Shop.GetFunc(GameClient.ShopType.Normal).Unlocked);
                    break;
                case MenuType.Adventure:
                    SetUIActive(GameClient.Client.Campaign.GetFunc(GameClient.CampaignType.Normal).Unlocked);
                    break;
                case MenuType.Arena:
                    SetUIActive(GameClient.Client.Arena.GetFunc().Unlocked);
                    break;
                case MenuType.Trials:
                    SetUIActive(GameClient.Client.Trial.GetFunc(GameClient.TrialType.Equipment).Unlocked);
                    break;
                case MenuType.MeleePVP:
                    SetUIActive(GameClient.Client.Melee.GetFunc().Unlocked);
                    break;
                case MenuType.Enchant:
                    SetUIActive(GameClient.Client.RuneStone.GetIntensifyFunc().Unlocked);
                    break;
                case MenuType.Guild:
                    SetUIActive(GameClient.Client.Guild.GetFunc().Unlocked);
                    break;
                case MenuType.Treasure:
                    SetUIActive(GameClient.Client.Trial.GetFunc(GameClient.TrialType.Supply).Unlocked);
                    break;
                // This entrance is always shown as locked, whatever the client reports.
                case MenuType.GuildPVP:
                    SetUIActive(false);
                    break;
                case MenuType.WorldBoss:
                    SetUIActive(GameClient.Client.WorldBoss.GetFunc().Unlocked);
                    break;
                case MenuType.Conquest:
                    SetUIActive(GameClient.Client.Conquest.GetFunc().Unlocked);
                    break;
                case MenuType.Mercenary:
                    SetUIActive(GameClient.Client.Mercenary.GetFunc().Unlocked);
                    break;
                case MenuType.Glory:
                    SetUIActive(GameClient.Client.Glory.GetFunc().Unlocked);
                    break;
                case MenuType.Mine:
                    SetUIActive(GameClient.Client.Mine.GetFunc().Unlocked);
                    break;
                // Menu types without a case here are treated as unlocked, so their labels always
                // get the bright colour and a visible red point.
                default:
                    SetUIActive(true);
                    break;
            }
        }


        void SetUIActive(bool isActive)
        {
            // Locked means a light grey name and a hidden red point; unlocked means a warm yellow
            // name with the red point's GameObject active.
            if (!isActive)
            {
                sprName.color = new Color32(200, 200, 200, 255);
                redPoint.gameObject.SetActive(false);
            }
            else
            {
                sprName.color = new Color32(255, 238, 105, 255);
                redPoint.gameObject.SetActive(true);
            }
        }
    }
}
