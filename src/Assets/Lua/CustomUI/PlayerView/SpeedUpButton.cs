/*
 * Toggles boosted combat speed, keeping Client.Game.IsBoostFight and
 * GameManager.ins.IsBoostingGame in step and showing the Selected objects while boost is on. Boost
 * is allowed only when the map permits it and the boost function is absent or unlocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UI;
using GameClient;
using Game;

namespace UI
{
    public class SpeedUpButton : MonoBehaviour
    {
        public GameObject[] Selected;
        public UILabel labText;

        void OnEnable()
        {
            if (Client.Game.MapInfo.CanBoostFight)
            {
                SystemFunc func =  Client.Game.GetBoostFightFunc();
                if (func == null || func.Unlocked )
                StartCoroutine(init());
            }
        }

        IEnumerator init()
        {
            // Waits one frame at a time until GameManager exists, since SetState changes nothing
            // without it.
            while (GameManager.ins == null)
                yield return 0;

            SetState(Client.Game.IsBoostFight);
        }

        private void OnClick()
        {
            if (Client.Game.MapInfo.CanBoostFight)
            {
                SystemFunc func = Client.Game.GetBoostFightFunc();
                // A null function counts as unlocked; a locked one shows its description instead
                // of toggling.
                if (func == null || func.Unlocked)
                    SetState(!Client.Game.IsBoostFight);
                else
                    DialogRootController.instance.ShowTipDialog(func.Description);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("当前不可以加速战斗！");
            }
        }

        void SetState(bool state)
        {
            // Both conditions are rechecked here, so a call made before GameManager exists leaves
            // the state and hints unchanged.
            if (Client.Game.MapInfo.CanBoostFight && GameManager.ins != null)
            {
                Client.Game.IsBoostFight = state;
                GameManager.ins.IsBoostingGame = state;
                SetHintState(state);
            }
        }

        void SetHintState(bool state)
        {
            for (int i = 0; i < Selected.Length; i++)
            {
                Selected[i].SetActive(state);
            }
        }
    }
}
