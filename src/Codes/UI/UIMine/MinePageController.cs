/*
 * Coordinates the mine board's two tag groups, page0 and page1, with a TweenAlpha that fades the
 * board out while data loads. On enable it binds each tag to its group. On first entry it selects
 * the page0 tag for the player's level; later it reloads through ShowInfo. ShowInfo fades out,
 * requests mines for MineBoard.NowPage0 and NowPage1, and passes them to TweenEnd, deferring to
 * the tween's finish callback if the fade is still running. The static Ins points at the live
 * instance from Awake until OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class MinePageController : MonoBehaviour
    {
        public static string gMinePage0 = "MinePage0";
        public static string gMinePage1 = "MinePage1";

        public MineSelectTag[] tagPages0;
        public MineSelectTag[] tagPages1;
        public static MinePageController Ins;

        public TweenAlpha twnAlpha;
        public GameObject goPreButton;
        public GameObject goNextButton;
        public bool IsTweenAlphaActive
        {
            get
            {
                return twnAlpha.isActiveAndEnabled;
            }
        }

        void OnDestroy()
        {
            Ins = null;
        }

        void Awake()
        {
            Ins = this;
            // PlayForward fades the board out to transparent, and PlayReverse brings it back to
            // opaque.
            twnAlpha.from = 1f;
            twnAlpha.to = 0f;
        }

        void OnEnable()
        {
            foreach (MineSelectTag item in tagPages0)
            {
                item.mTagGroup = gMinePage0;
                // On first entry each tag starts from IsOn. Later it restores IsSelected.
                item.Init(MineBoard.IsInit ? item.IsOn : item.IsSelected);
            }

            foreach (MineSelectTag item in tagPages1)
            {
                item.mTagGroup = gMinePage1;
                item.Init(MineBoard.IsInit ? item.IsOn : item.IsSelected);
            }

            if (MineBoard.IsInit)
            {
				int m = Client.Mine.GetRequireMinePage((int)Client.Me.Level.Level);

                // ShowInfo is not called in this branch. Only the level-matched tag is selected
                // here.
                MineSelectTag tag = MineSelectTag.GetTagIndex(gMinePage0, m);
                if (tag != null)
                {
                    // Clearing first makes the assignment to true a change even when the tag is
                    // already selected.
                    if (tag.IsSelected)
                    {
                        tag.IsSelected = false;
                    }
                    tag.IsSelected = true;
                }
            }
            else
            {
                ShowInfo();
            }
            CheckButton();
        }

        void CheckButton()
        {
            // Each arrow shows only while NowPage1 can still move toward MinePageMin or
            // MinePageMax.
            this.goPreButton.SetActive(MineBoard.NowPage1 > Client.Mine.MinePageMin);
            this.goNextButton.SetActive(MineBoard.NowPage1 < Client.Mine.MinePageMax);
        }

        public void NextPage()
        {
            ShowNextPage(true);
        }

        public void PrePage()
        {
            ShowNextPage(false);
        }

        /// <summary>
        /// 显示下一页
        /// </summary>
        /// <param name="isNext">是下一页 or 上一页</param>
        public void ShowNextPage(bool isNext)
        {
            // Paging is ignored while a fade is running.
            if (IsTweenAlphaActive)
            {
                return;
            }

			int index = MineSelectTag.GetSelectIndex(gMinePage1);
            if (isNext)
            {
				// The index is clamped to the page range. For example, with a maximum of 5, next
				// from page 5 stays on 5 and reselects that tag.
				index = System.Math.Min(index + 1, Client.Mine.MinePageMax);
            }
            else
            {
				index = System.Math.Max(index - 1, Client.Mine.MinePageMin);
            }
            MineSelectTag tag = MineSelectTag.GetTagIndex(gMinePage1, index);
            if (tag != null)
            {
                tag.IsSelected = true;
            }
        }

        /// <summary>
        /// Fills the board while it is hidden, refreshes the arrows, then fades back in.
        /// </summary>
        public void TweenEnd(List<GameClient.MineInfo> infos)
        {
            MineBoard.instance.SetData(infos);
            CheckButton();
            twnAlpha.PlayReverse();
        }

        /// <summary>
        /// 显示类型下的所有矿
        /// </summary>
        public void ShowInfo()
        {
            // ShowInfo refuses to run while MineBoard.IsInit is set.
            if (MineBoard.IsInit)
            {
                Debug.LogError("Mine Page Error");
                return;
            }

            if (IsTweenAlphaActive)
            {
                return;
            }

            twnAlpha.PlayForward();
			Client.Mine.InitInfo(MineBoard.NowPage0, MineBoard.NowPage1, (b, list) =>
            {
                if (b)
                {
                    // If the fade-out is still playing, the result waits in the finish callback so
                    // the board changes only while hidden.
                    if (IsTweenAlphaActive)
                    {
                        twnAlpha.SetOnFinished( () =>
                        {
                            TweenEnd(list);
                        });
                    }
                    else
                    {
                        TweenEnd(list);
                    }
                }
                else if (IsTweenAlphaActive)
                {
                    twnAlpha.SetOnFinished( () =>
                    {
                        twnAlpha.PlayReverse();
                    });
                }
                else
                {
                    twnAlpha.PlayReverse();
                }
            });
        }
    }
}
