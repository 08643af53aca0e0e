/*
 * An experience bar eases toward a rune stone's current level plus its fractional experience, so
 * gains animate across level boundaries. The level is held as a float: the integer part is the
 * level and the fraction is the bar's fill. For a new stone, SetData snaps to the new values; for
 * the same stone, it only moves the target that Update smooths toward. ShowInitExp snaps at once
 * and shows a separate initial-experience bar, which SetData hides again. Moving up into a new
 * level plays an effect, which is created from its prefab once.
 */
using UnityEngine;

namespace UI
{
    public class EnchantExpBar : MonoBehaviour
    {
        public UIProgressBar progress;
        public UIProgressBar initExp;

        public UILabel labNowLv;
        public UILabel labNextLv;

        public UILabel labExp;

        /// <summary>
        /// Level plus the fraction of that level's max experience, e.g. level 3 with 40/100 exp is
        /// 3.4.
        /// </summary>
        private float targetLv;
        private float nowLv;
        //平滑时间
        private float refSpeed;
        /// <summary>
        /// SmoothDamp's smooth time in seconds; refSpeed holds the velocity that SmoothDamp carries
        /// from frame to frame.
        /// </summary>
        private float totleTime = 0.1f;

        /// <summary>
        /// Experience needed for the level currently drawn, used as the label's denominator;
        /// nowIntLv is that integer level.
        /// </summary>
        private int nowLvMaxExp;
        private int nowIntLv;

        private GameClient.RuneStoneInfo info;
        private GameClient.RuneStoneLevel level;

        public GameObject effectPrefab;
        public GameObject effectGo;

        private void Update()
        {
            if (nowLv != targetLv)
            {
                //平滑数值
                nowLv = Mathf.SmoothDamp(nowLv, targetLv, ref refSpeed, totleTime);
                // SmoothDamp only approaches its target, so the value snaps once it is within
                // 0.001; that ends the work through the inequality check above.
                if (Mathf.Abs(nowLv - targetLv) < 0.001f)
                {
                    nowLv = targetLv;
                }

                // Moving from 3.9 to 4.1 plays the effect and switches the denominator to level
                // 4's requirement.
                if (nowIntLv != (int)nowLv)
                {
                    if (nowIntLv < (int)nowLv)
                    {
                        ShowExpEffect();
                    }
                    //强化等级改变
                    nowIntLv = (int)nowLv;
                    // GetExpByLevel is treated as a running total: the minimum level uses its own
                    // value, the stone's current level uses NowLevelMaxExp, and a level in between
                    // uses the difference of two consecutive values.
                    if (nowIntLv == level.MinLevel)
                    {
                        nowLvMaxExp = level.GetExpByLevel(nowIntLv);
                    }
                    else if (nowIntLv == level.Level)
                    {
                        nowLvMaxExp = level.NowLevelMaxExp;
                    }
                    else
                    {
                        nowLvMaxExp = level.GetExpByLevel(nowIntLv) - level.GetExpByLevel(nowIntLv - 1);
                    }
                }

                // At max level with no fraction left, the bar is drawn full and nowIntLv drops by
                // one, so nowLv - nowIntLv is 1 and the label reads full/full.
                if (nowIntLv == level.MaxLevel && Mathf.CeilToInt(nowLv) == nowIntLv)
                {
                    nowIntLv = level.MaxLevel - 1;
                    progress.value = 1;
                }
                else
                {
                    // Keeps only the fraction, e.g. 3.4 gives 0.4.
                    progress.value = Mathf.Repeat(nowLv, 1);
                }

                // Example: 3.4 with a max of 100 reads 40/100.
                labExp.text = Mathf.RoundToInt(Mathf.Lerp(0, nowLvMaxExp, (nowLv - nowIntLv))) + "/" + nowLvMaxExp;
            }
        }

        public void SetData(GameClient.RuneStoneInfo _info)
        {
            // A different stone snaps both values so nothing animates; for the same stone only the
            // target moves and Update animates from the old value.
            if (info != _info)
            {
                info = _info;
                level = info.Level;
                // At max experience the target is the level itself, with no fraction.
                if (level.IsMaxExp)
                {
                    targetLv = nowLv = level.Level;
                }
                else
                {
                    targetLv = nowLv = level.Level + (float)level.NowLevelExp / level.NowLevelMaxExp;
                }
                nowIntLv = (int)nowLv;
                nowLvMaxExp = level.NowLevelMaxExp;
                progress.value = (float)level.NowLevelExp / level.NowLevelMaxExp;
                labExp.text = level.NowLevelExp + "/" + level.NowLevelMaxExp;
            }
            else
            {
                if (level.IsMaxExp)
                {
                    targetLv = level.Level;
                }
                else
                {
                    targetLv = level.Level + (float)level.NowLevelExp / level.NowLevelMaxExp;
                }
            }
            labNowLv.text = level.DisplayNowLevel;
            labNextLv.text = level.DisplayNextLevel;

            // Hides the initial bar and restores the main foreground that ShowInitExp turned off.
            IsShowInitExp(false);
        }

        public void ShowInitExp(GameClient.RuneStoneLevel _level)
        {
            if (level != _level)
            {
                level = _level;
            }
            // Snaps nowLv and targetLv together, so Update does nothing until a later SetData
            // moves the target.
            nowLv = level.IsMaxExp ? targetLv = level.Level : targetLv = level.Level + (float)level.NowLevelExp / level.NowLevelMaxExp;
            nowIntLv = (int)nowLv;
            nowLvMaxExp = level.NowLevelMaxExp;
            labExp.text = level.IsMaxExp ? "已强化至满级" : level.NowLevelExp + "/" + level.NowLevelMaxExp;
            // initExp gets the same fill as progress, and IsShowInitExp(true) then shows it in
            // place of progress's foreground.
            initExp.value = progress.value = (float)level.NowLevelExp / level.NowLevelMaxExp;
            labNowLv.text = level.DisplayNowLevel;
            labNextLv.text = level.DisplayNextLevel;

            IsShowInitExp(true);
        }

        public void IsShowInitExp(bool isShow)
        {
            initExp.gameObject.SetActive(isShow);
            // Exactly one of the two is visible at a time.
            progress.foregroundWidget.gameObject.SetActive(!isShow);
        }

        /// <summary>
        /// 显示特效
        /// </summary>
        public void ShowExpEffect()
        {
            if (effectGo == null)
            {
                effectGo = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
                effectGo.transform.SetParent(this.transform);
                effectGo.transform.localScale = Vector3.one;
                effectGo.transform.localPosition = Vector3.zero;
            }
            effectGo.SetActive(true);
        }
    }
}
