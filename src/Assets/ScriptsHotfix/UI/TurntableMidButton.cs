/*
 * Drives the centre button of a prize wheel. A click is accepted only while the static
 * TurntableDialog.CanBeClicked is true and the rotation tween is idle. It then branches on the
 * turntable state, showing a currency tip, a VIP or ended notice, or starting a spin. When a
 * purchase succeeds, TurnStart returns the prize slot index. PlayTween rotates the wheel to that
 * slot and closes the click gate. The tween's finish callback runs the Reset coroutine, which
 * plays the celebrate effect, shows the reward dialog, keeps the wheel at its stopped angle as the
 * next start, refreshes the dialog and reopens the gate.
 */
using GameClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UI;

namespace UI
{
    public class TurntableMidButton : MonoBehaviour
    {
        /// <summary>
        /// Duration in seconds of a spin, copied into the tween just before each spin.
        /// </summary>
        public float timer;
        /// <summary>
        /// Its isActiveAndEnabled state is used by OnClick as the sign that a spin is still
        /// running.
        /// </summary>
        public TweenRotation tr;
        EventDelegate.Callback _TurnDone;
        List<RewardItemInfo> itemList;

        /// <summary>
        /// Hidden during a spin and restored afterwards, with their world rotation reset each time.
        /// </summary>
        public GameObject[] GameObjectsAbove;

        UIButtonScale UIButtonScale;
        public UIEffect_Celebrate UiEffect;

        /// <summary>
        /// Prize slot from the last successful TurnStart. It sets the stop angle and selects the
        /// reward from CanGetItems.
        /// </summary>
        private int index;

        private void Awake()
        {
            if (!UIButtonScale)
                UIButtonScale = GetComponent<UIButtonScale>();
        }
        /// <summary>
        /// Subscribes to OnBack here and unsubscribes in OnDisable, so enabling the object again
        /// does not stack handlers.
        /// </summary>
        void OnEnable()
        {
            MainNGUIController.Instance.OnBack += OnBack;
            // A start of zero with ResetToBeginning puts the wheel back at its rest angle whenever
            // the dialog is opened again.
            tr.from = new Vector3(0, 0, 0);
            tr.ResetToBeginning();
            _TurnDone = TurnDone;
            tr.SetOnFinished(_TurnDone);
            TurntableDialog.CanBeClicked = true;
            ChangeSpritesAbove(true);
            ChangeButtonScale(true);
            ChangeUIEffect(false);
        }

        void OnDisable()
        {
            // Drops the finish callback registered in OnEnable so that it is not left registered
            // after the object is disabled.
            tr.onFinished.Clear();
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        IEnumerator Reset()
        {
            // The celebrate effect starts 0.3 s after the wheel stops, and the reward dialog
            // follows 0.2 s later.
            yield return new WaitForSeconds(0.3f);
            ChangeUIEffect(true);

            yield return new WaitForSeconds(0.2f);
            ChangeSpritesAbove(true);
            ChangeButtonScale(true);
            UIInfo.GetItemDialogTitle = "转盘奖励";
            var list = new List<RewardItemInfo>();
            // Rebuilds the reward from the slot index received in the TurnStart callback.
            var reward = new GameClient.RewardItemInfo(Client.Turntable.ActivityInfo.CanGetItems[index]);
            list.Add(reward);
            UIInfo.ShowRewardItemInfoList = list;
            DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
            // Makes the stopped angle the new start, so the next spin continues from where the
            // wheel rests and does not jump back to zero.
            tr.SetStartToCurrentValue();
            tr.ResetToBeginning();
            TurntableDialog.instance.SetInfo();
            // The gate reopens only after the reward has been shown and the dialog info refreshed.
            TurntableDialog.CanBeClicked = true;
        }

        private void ChangeSpritesAbove(bool show)
        {
            foreach (var go in GameObjectsAbove)
            {
                go.SetActive(show);
                // Rotation is set in world space, so these objects stay upright whatever rotation
                // their parent has.
                go.transform.rotation = Quaternion.identity;
            }
        }
        private void ChangeButtonScale(bool scale)
        {
            UIButtonScale.enabled = scale;
        }

        private void ChangeUIEffect(bool effect)
        {
            UiEffect.enabled = effect;
        }

        void OnClick()
        {
            if (TurntableDialog.CanBeClicked == false)
            {
                return;
            }
            // Ignores clicks while the tween is still playing, even if the static gate has been
            // reopened elsewhere.
            if (!tr.isActiveAndEnabled)
            {
                switch (Client.Turntable.GetTurnState())
                {
                    case TurntableBuyState.NoCurrency:
                        // The tip depends on the currency type of the current purchase option. Any
                        // type other than gem or gold gets a generic tip.
                        if (Client.Turntable.ActivityInfo.NowBuyInfo.Data.ItemType == ItemType.Gem)
                        {
                            UIInfo.ShowNoGemTip();
                        }
                        else if (Client.Turntable.ActivityInfo.NowBuyInfo.Data.ItemType == ItemType.Gold)
                        {
                            UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                        }
                        else
                        {
                            DialogRootController.instance.ShowTipDialog("当前所需货币不足");
                        }
                        break;
                    case TurntableBuyState.NeedVipLevel:
                        DialogRootController.instance.ShowDialog(
                            DialogType.Notice
                            , "您的次数已用完，提升VIP等级可以获得更多次数，是否提升？"
                            , () =>
                            {
                                // Confirming closes the notice and then opens the VIP info page
                                // with the argument 0.
                                DialogRootController.instance.CloseDialog();
                                UIInfo.ShowVIPInfo(0);
                            }
                            , null
                            , 2
                            , "确 定"
                            , "取 消");
                        break;
                    case TurntableBuyState.SoldOut:
                        DialogRootController.instance.ShowDialog(
                            DialogType.Notice
                            , "您的次数已用完，谢谢参与！"
                            , () =>
                            {
                                DialogRootController.instance.CloseDialog();
                                DialogRootController.instance.CloseDialog();
                            }
                            , null
                            , 2
                            , "确 定"
                            , "取 消");
                        break;
                    case TurntableBuyState.OutDate:
                        DialogRootController.instance.ShowDialog(
                            DialogType.Notice
                            , "不在活动时间内，欢迎继续关注！"
                            , () =>
                            {
                                DialogRootController.instance.CloseDialog();
                                DialogRootController.instance.CloseDialog();
                            }
                            , null
                            , 2
                            , "确 定"
                            , "取 消");
                        break;
                    case TurntableBuyState.CanBuy:
                        // The lambda's index parameter shadows the field, which is why this.index
                        // is assigned explicitly. When the request fails, nothing changes and
                        // clicks stay allowed.
                        Client.Turntable.TurnStart((ret, index) =>
                        {

                            if (ret)
                            {
                                this.index = index;
                                // Duration is set before PlayTween so that the spin length follows
                                // timer.
                                tr.duration = timer;
                                ChangeSpritesAbove(false);
                                ChangeButtonScale(false);
                                PlayTween();
                            }
                        });

                        break;
                    case TurntableBuyState.None:
                        DialogRootController.instance.ShowTipDialog("未获取到活动信息");
                        break;
                    default:
                        break;
                }
            }
        }

        void PlayTween()
        {
            // Slots are 45 degrees wide, so the wheel has 360/45 = 8 slots. With the offset in
            // -0.9..0.9, the term 22.5*(1+offset) lands between 2.25 and 42.75 degrees into the
            // slot and stays clear of its edges. The integer Range excludes its maximum, so turn
            // is 9 or 10 full turns. For example, index 2 with offset 0 and turn 9 gives z =
            // -(22.5 + 90 + 3240) = -3352.5.
            float offsetAngle = UnityEngine.Random.Range(-.9f, .9f);
            int turn = UnityEngine.Random.Range(9, 11);
            // The target is an absolute angle, and the start is the previous stop angle because
            // Reset called SetStartToCurrentValue.
            tr.to = new Vector3(0, 0, -(22.5f * (1 + offsetAngle) + index * 45 + 360 * turn));
            tr.PlayForward();
            // Closed after the tween starts and reopened at the end of Reset.
            TurntableDialog.CanBeClicked = false;
        }

        void TurnDone()
        {
            StartCoroutine(Reset());
        }

        void OnBack(MainNGUIType last, MainNGUIType now)
        {
            // Turns the celebrate effect off when navigation comes back to the turntable dialog.
            if (now.dialog == DialogType.Turntable)
            {
                ChangeUIEffect(false);
            }
        }

    }
}
