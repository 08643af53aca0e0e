/*
 * Toggles automatic revive purchase: a click flips isAuto and shows goActive only when the revive
 * function is unlocked; otherwise a tip shows the function's description.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class WorldBossAutoBuyLifeButton : MonoBehaviour
    {
        /// <summary>
        /// Last awakened button; WorldBossBuyLifeDialog reads it to decide whether to buy a revive
        /// without asking.
        /// </summary>
        public static WorldBossAutoBuyLifeButton instance;

        public bool isAuto;

        public GameObject goActive;

        private void Awake()
        {
            instance = this;
        }

        private void OnClick()
        {
            SystemFunc func = Client.WorldBoss.GetAutoReviveFunc();

            if (func.Unlocked)
            {
                isAuto = !isAuto;
                goActive.SetActive(isAuto);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(func.Description);
            }
        }
    }
}
