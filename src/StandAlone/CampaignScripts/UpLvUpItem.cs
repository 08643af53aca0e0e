/*
 * One row of the hero level-up list: it shows a hero's portrait, frame, career icon, rank stars,
 * level and experience bar, and spends the current item on that hero when clicked or held. Level
 * and progress share one float, the whole level plus the fraction of this level's exp. Update
 * moves lastValue toward targetValue, redraws the label and bar, and plays the level-up effect
 * whenever the whole part changes. Holding the row for half a second starts repeated use, whose
 * rate eases from minSpeed toward maxSpeed until release.
 */
namespace UI
{
    using GameClient;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class HeroLvUpItem : BaseListItem
    {
        private HeroLvUpData data;
        public UISprite sprIcon;
        public UISprite sprFrame;
        public UISprite sprCareer;
        public UILabel labName;
        public UILabel labLevel;
        public UISprite[] stars;
        public UIProgressBar ExpBar;
        public GameObject goIsMaxLevel;
        public UILabel labUsed;
        public TweenAlpha tweUsed;
        /// <summary>
        /// Item definition cached in SetItemData, used for the name in the "used up" tip.
        /// </summary>
        private ItemData itemData;
        private float addTime = 0.2f;
        private float addSpeed;
        private float targetValue;
        private float lastValue;
        private bool isChange;
        public TweenAlpha alpAddExp;
        public TweenAlpha alpLvUpLight;
        public TweenAlpha alpLvUpText;
        public TweenPosition posLvUpText;
        public GameObject goLvUpEffect;
        /// <summary>
        /// Uses per second while held; reset to minSpeed when a hold starts.
        /// </summary>
        private float useSpeed = 2f;
        private float minSpeed = 2f;
        private float maxSpeed = 25f;
        private float useTime;
        private float speedAddSpeed;
        private float speedAddTime = 1f;
        private bool isPress;

        private void AddExpAnimantion()
        {
            // Target is level plus progress fraction, e.g. level 5 with 40/100 exp gives 5.4.
            this.targetValue = (int) this.data.info.Level;
            float num = ((float) this.data.info.Level.NowLevelExp) / ((float) this.data.info.Level.NowLevelMaxExp);
            // A full bar is capped just below 1 so the float does not floor to the next level,
            // e.g. 100/100 at level 5 gives 5.9999 and still reads Lv.5.
            if (num >= 1f)
            {
                num = 0.9999f;
            }
            this.targetValue += num;
            // Speed chosen so the bar covers the gap in addTime (0.2 s), e.g. moving from 5.4 to
            // 6.1 runs at 3.5 per second.
            this.addSpeed = (this.targetValue - this.lastValue) / this.addTime;
            this.isChange = true;
        }

        private void AddLevelExp()
        {
            // The item amount is checked first, so an empty stock shows the item's tip even if the
            // hero is also at max exp.
            if ((UIInfo.ShowItemInfo == null) || (((int) UIInfo.ShowItemInfo.Amount) <= 0))
            {
                DialogRootController.instance.ShowTipDialog(this.itemData.Name + "已用完");
            }
            else if (this.data.info.Level.IsMaxExp)
            {
                DialogRootController.instance.ShowTipDialog("英雄等级已满");
            }
            else
            {
                // Consumes one unit with the hero as target. The bar animation, the exp pulse and
                // the used counter then start straight away.
                UIInfo.ShowItemInfo.Use(1L, new object[] { this.data.info });
                this.AddExpAnimantion();
                this.OnAddExpEffect();
                this.data.intUsed++;
                // Counter label shows the running total for this row, e.g. the third use shows x3,
                // and its tween restarts from the beginning.
                this.labUsed.text = "x" + this.data.intUsed;
                this.labUsed.alpha = 1f;
                this.tweUsed.ResetToBeginning();
                this.tweUsed.enabled = true;
            }
        }

        /// <summary>
        /// Runs through Invoke half a second after press-down; from then on CheckUseExpItem spends
        /// items every frame while isPress stays true.
        /// </summary>
        private void AddLevelInvoke()
        {
            this.isPress = true;
            this.useTime = 0f;
            this.useSpeed = this.minSpeed;
        }

        /// <summary>
        /// useTime collects fractional uses; each time it passes 1, one item is used and 1 is
        /// subtracted so the remainder carries over. At the starting speed of 2, one use happens
        /// about every half second. At most one use happens per frame.
        /// </summary>
        private void CheckUseExpItem()
        {
            if (this.isPress)
            {
                // SmoothDamp eases useSpeed toward maxSpeed over about speedAddTime seconds,
                // storing its velocity in speedAddSpeed between frames.
                this.useSpeed = Mathf.SmoothDamp(this.useSpeed, this.maxSpeed, ref this.speedAddSpeed, this.speedAddTime);
                this.useTime += this.useSpeed * Time.deltaTime;
                if (this.useTime > 1f)
                {
                    this.useTime--;
                    this.AddLevelExp();
                }
            }
        }

        /// <summary>
        /// Both branches end in SetItemData, because RefreshData calls it too. A new data object
        /// and a rebind of the same one therefore redraw alike.
        /// </summary>
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            if (this.data != ((HeroLvUpData) obj))
            {
                this.data = (HeroLvUpData) obj;
                this.SetItemData();
            }
            else
            {
                this.RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        private void OnAddExpEffect()
        {
            this.alpAddExp.ResetToBeginning();
            this.alpAddExp.PlayForward();
        }

        private void OnClick()
        {
            this.AddLevelExp();
        }

        /// <summary>
        /// Dragging cancels the pending AddLevelInvoke, so a scroll that began as a press does not
        /// start hold-to-use. It does not clear isPress once the hold has started.
        /// </summary>
        private void OnDrag(Vector2 deltaPos)
        {
            base.CancelInvoke();
        }

        private void OnLvUpEffect()
        {
            AudioController.Instance.SetAudio(AudioName.Audio_Exp_Up, false, AudioState.Play);
            this.alpLvUpLight.ResetToBeginning();
            this.alpLvUpLight.PlayForward();
            this.alpLvUpText.ResetToBeginning();
            this.alpLvUpText.PlayForward();
            this.posLvUpText.ResetToBeginning();
            this.posLvUpText.PlayForward();
            this.goLvUpEffect.SetActive(true);
        }

        /// <summary>
        /// Press-down only schedules the hold, so a short tap is handled by OnClick alone. Release
        /// stops repeated use and cancels a hold that has not started yet.
        /// </summary>
        private void OnPress(bool isButtonDown)
        {
            if (isButtonDown)
            {
                base.Invoke("AddLevelInvoke", 0.5f);
            }
            else
            {
                this.isPress = false;
                base.CancelInvoke();
            }
        }

        private void PlayerLvChange()
        {
            if (this.isChange)
            {
                // Whole level before this frame's step, compared afterwards to detect crossing a
                // level.
                int previousLevel = Mathf.FloorToInt(this.lastValue);
                if (this.lastValue < this.targetValue)
                {
                    // Steps toward the target. On the last step the value may pass it slightly,
                    // and the next frame clamps it back.
                    this.lastValue += this.addSpeed * Time.deltaTime;
                }
                else
                {
                    this.lastValue = this.targetValue;
                    this.isChange = false;
                    // The max-level marker is updated only once the animation reaches its target.
                    if (this.data.info.Level.IsMaxExp)
                    {
                        this.goIsMaxLevel.SetActive(true);
                    }
                    else
                    {
                        this.goIsMaxLevel.SetActive(false);
                    }
                }
                // E.g. stepping from 5.95 to 6.05 plays the effect, shows Lv.6 and sets the bar to
                // 0.05.
                if (previousLevel != Mathf.FloorToInt(this.lastValue))
                {
                    this.OnLvUpEffect();
                }
                this.labLevel.text = "Lv." + Mathf.FloorToInt(this.lastValue).ToString();
                this.ExpBar.value = this.lastValue - Mathf.FloorToInt(this.lastValue);
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();
            this.SetItemData();
        }

        private void SetItemData()
        {
            // Same level-plus-fraction value as AddExpAnimantion, without the 0.9999 cap. Setting
            // lastValue equal to it snaps any running bar animation to the end.
            this.targetValue = (int) this.data.info.Level + (((float) this.data.info.Level.NowLevelExp) / ((float) this.data.info.Level.NowLevelMaxExp));
            this.lastValue = this.targetValue;
            this.itemData = UIInfo.ShowItemInfo.Data;
            this.sprIcon.atlas = UIData.GetUIAtlas(this.data.info.Data.Icon.Content.AtlasName);
            this.sprIcon.spriteName = this.data.info.Data.Icon.Content.SpriteName;
            // Frame and career sprite names are built by appending the rating and the career id to
            // fixed prefixes.
            this.sprFrame.spriteName = UIData.HeroFrameName + this.data.info.Rating;
            this.sprCareer.spriteName = UIData.HeroCareerIconName + this.data.info.Data.Career.ID;
            this.labName.text = this.data.info.Data.Name + this.data.info.Data.Icon.RatingSuffix;
            this.labLevel.text = "Lv." + this.data.info.Level;
            this.StarLayout((int) this.data.info.Rank);
            this.ExpBar.value = ((float) this.data.info.Level.NowLevelExp) / ((float) this.data.info.Level.NowLevelMaxExp);
            if (this.data.info.Level.IsMaxExp)
            {
                this.goIsMaxLevel.SetActive(true);
            }
            else
            {
                this.goIsMaxLevel.SetActive(false);
            }
        }

        /// <summary>
        /// Shows _count stars centred on zero: star i sits at (i - (_count-1)/2) widths, e.g. 3
        /// stars at -1, 0 and +1 widths. A count larger than the star array leaves the stars
        /// unchanged.
        /// </summary>
        private void StarLayout(int _count)
        {
            if (_count <= this.stars.Length)
            {
                for (int i = 0; i < this.stars.Length; i++)
                {
                    if (i < _count)
                    {
                        this.stars[i].gameObject.SetActive(true);
                        this.stars[i].transform.localPosition = new Vector3((i - ((_count - 1) / 2f)) * this.stars[i].width, this.stars[i].transform.localPosition.y, this.stars[i].transform.localPosition.z);
                    }
                    else
                    {
                        this.stars[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Each frame advances the bar animation before possibly using another item.
        /// </summary>
        private void Update()
        {
            this.PlayerLvChange();
            this.CheckUseExpItem();
        }
    }
}
