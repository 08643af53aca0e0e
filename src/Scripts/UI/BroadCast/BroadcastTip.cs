/*
 * Queues broadcast messages in a static list and scrolls them across a row using a pool of
 * BroadcastItem objects, which move between HoldList (idle) and PlayingList (on screen). Show adds
 * a message, opens the tip through TipRootController when the current menu allows it, and then
 * calls ShowMsg on the live instance. ShowNext is handed to each item as its callback, so it runs
 * again whenever an item reports back. Each run recycles the oldest item once it has stopped,
 * starts the next queued message on a free item, and fades out once the queue and the row are both
 * empty. FadeOut stores an action that OnFinish runs once to deactivate the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class BroadcastTip : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; the static Show reaches ShowMsg only while this is non-null.
        /// </summary>
        public static BroadcastTip ins;
        /// <summary>
        /// Static, so messages can queue before any instance exists; ShowNext consumes them front
        /// first.
        /// </summary>
        public static List<GameClient.BroadcastMsg> msgList = new List<GameClient.BroadcastMsg>();
        /// <summary>
        /// Idle items; index 0 is always the next one to be used.
        /// </summary>
        public List<BroadcastItem> HoldList = new List<BroadcastItem>();
        /// <summary>
        /// Items in the order they started: index 0 is the oldest and the last entry sets the
        /// spacing for the next item.
        /// </summary>
        public List<BroadcastItem> PlayingList = new List<BroadcastItem>();
        private bool isFirst = true;
        public Transform Pos;
        public TweenAlpha tweAlpha;
        public TweenPosition twePos;
        private Action onFinish;
        /// <summary>
        /// Local position restored on every enable.
        /// </summary>
        public Vector3 Position;

        /// <summary>
        /// Twice the absolute local x of Pos, so Pos at x = -300 gives 600; it is the minimum
        /// starting x for a new item.
        /// </summary>
        public float RowWidth
        {
            get
            {
                return Mathf.Abs(Pos.localPosition.x * 2);
            }
        }

        void Awake()
        {
            ins = this;
        }

        void OnEnable()
        {
            transform.localPosition = Position;
            FadeIn();
            ShowMsg();
        }

        void OnDisable()
        {
            transform.position = Vector3.zero;
        }

        /// <summary>
        /// Returns every playing item to the idle pool so that the next ShowMsg lays the pool out
        /// again.
        /// </summary>
        public void Reset()
        {
            HoldList.AddRange(PlayingList);
            PlayingList.Clear();
            isFirst = true;
        }

        public static void Show(GameClient.BroadcastMsg msg)
        {
            msgList.Add(msg);
            // Opens the tip only if it is not already shown and the current menu is neither Altar
            // nor GetHero; the message stays queued either way.
            if (!TipRootController.instance.IsShowTip(TipType.BroadcastTip)&&MainNGUIController.Instance.CurrentMenuType!=MenuType.Altar&& MainNGUIController.Instance.CurrentMenuType != MenuType.GetHero)
            {
                TipRootController.instance.ShowTip(TipType.BroadcastTip, false);
            }

            if (ins != null&& MainNGUIController.Instance.CurrentMenuType != MenuType.GetHero && MainNGUIController.Instance.CurrentMenuType != MenuType.GetHero)
            {
                ins.ShowMsg();
            }
        }

        public void ShowMsg()
        {
            FadeIn();
            // Only on the first show, or the first after Reset, does each idle item get its
            // index-based start position.
            if (isFirst)
            {
                for (int i = 0; i < HoldList.Count; i++)
                {
                    HoldList[i].InitPos(i);
                }
                isFirst = false;
            }
            ShowNext();
        }

        void ShowNext()
        {
            // Only the oldest item is checked, so at most one finished item is recycled per call.
            if (PlayingList.Count > 0)
            {
                if (!PlayingList[0].IsPlaying)
                {
                    HoldList.Add(PlayingList[0]);
                    PlayingList.RemoveAt(0);
                }
            }


            if (msgList.Count > 0)
            {
                // With no idle item free, the message stays in msgList until a later ShowNext
                // call.
                if (HoldList.Count > 0)
                {
                    float xPos = RowWidth;
                    if (PlayingList.Count > 0)
                    {
                        // Starts past the last playing item: the largest of RowWidth, its right
                        // edge (x + width) and x + RowWidth. For RowWidth 600 and a last item at x
                        // 100 with width 800, this gives max(600, max(900, 700)) = 900.
                        xPos = Mathf.Max(xPos, Mathf.Max(PlayingList[PlayingList.Count - 1].transform.localPosition.x + PlayingList[PlayingList.Count - 1].width, PlayingList[PlayingList.Count - 1].transform.localPosition.x + RowWidth));
                    }
                    HoldList[0].InitPos(new Vector3(xPos, 0, 0));
                    // ShowNext is the item's callback, so the queue keeps draining as items report
                    // back.
                    HoldList[0].Show(msgList[0].Msg, ShowNext);
                    PlayingList.Add(HoldList[0]);
                    HoldList.RemoveAt(0);
                    msgList.RemoveAt(0);
                }
            }
            else
            {
                // Fades out only when nothing is queued and nothing is on screen.
                if (PlayingList.Count == 0)
                {
                    FadeOut();
                }
            }
        }

        public void FadeIn()
        {
            tweAlpha.PlayForward();
        }

        public void FadeOut()
        {
            // Deactivation waits for OnFinish, so the reversed fade can play first.
            onFinish = () =>
            {
                this.gameObject.SetActive(false);
            };
            tweAlpha.PlayReverse();
        }

        /// <summary>
        /// Runs the pending action at most once and then clears it; does nothing when no action is
        /// pending.
        /// </summary>
        public void OnFinish()
        {
            if (null != onFinish)
            {
                onFinish();
                onFinish = null;
            }
        }

    }
}
