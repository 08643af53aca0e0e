/*
 * Toggles automatic fighting from a button and mirrors the stored auto-fight flag in a set of
 * highlight objects. Clicks check the map's permission and the auto-fight function's unlock state
 * before calling SetState. SetState writes the flag, notifies the game UI interface and refreshes
 * the highlights.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;
    using XLua;

    public class AutoButton : MonoBehaviour
    {
        public GameObject[] Selected;
        public UILabel labText;

        /// <summary>
        /// A null function means auto-fight is not gated by an unlock, so the toggle goes ahead; a
        /// locked function shows its description as a tip instead.
        /// </summary>
        private void OnClick()
        {
            if (GameClient.Client.Game.MapInfo.CanAutoFight)
            {
                SystemFunc autoFight = GameClient.Client.Game.GetAutoFightFunc();
                if ((autoFight == null) || autoFight.Unlocked)
                {
                    this.SetState(!GameClient.Client.Game.IsAutoFight);
                }
                else
                {
                    DialogRootController.instance.ShowTipDialog(autoFight.Description);
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("当前不可以自动战斗！");
            }
        }

        /// <summary>
        /// Only resyncs the highlights with the stored flag and toggles nothing, so reopening keeps
        /// the current mode.
        /// </summary>
        private void OnEnable()
        {
            if (GameClient.Client.Game.MapInfo.CanAutoFight)
            {
                SystemFunc autoFight = GameClient.Client.Game.GetAutoFightFunc();
                if ((autoFight == null) || autoFight.Unlocked)
                {
                    this.SetHintState(GameClient.Client.Game.IsAutoFight);
                }
            }
        }

        public void SetHintState(bool state)
        {
            for (int i = 0; i < this.Selected.Length; i++)
            {
                this.Selected[i].SetActive(state);
            }
        }

        /// <summary>
        /// Does nothing when the map forbids auto-fight, which keeps flag, game and highlights in
        /// step.
        /// </summary>
        public void SetState(bool state)
        {
            if (GameClient.Client.Game.MapInfo.CanAutoFight)
            {
                GameClient.Client.Game.IsAutoFight = state;
                Game.UIInterface.ToggleAutoAttack(state);
                this.SetHintState(state);
            }
        }
    }
}
