/*
 * Drives an animated level-and-experience bar for a combo skill. The bar's position is a
 * fractional level: the integer level plus current exp divided by that level's max exp. SetData
 * with a new info snaps the display to that value. Calling SetData again with the same info only
 * sets a new target, and Update then eases toward it with SmoothDamp, firing ShowExpEffect each
 * time the integer level rises. ShowInitExp snaps the display to a given level and uses
 * IsShowInitExp to choose between the initExp bar and the progress foreground.
 */
using GameClient;
using UnityEngine;
using XPlugin.Security;

namespace UI
{
    public class ComboSkillExpBar : MonoBehaviour
    {
        public UIProgressBar progress;
        public UIProgressBar initExp;
        public UILabel labNowLv;
        public UILabel labNextLv;
        public UILabel labExp;
        public GameObject effectPrefab;
        public GameObject effectGo;

        /// <summary>
        /// Smoothing time in seconds for SmoothDamp in Update.
        /// </summary>
        float totleTime = 0.1f;
        /// <summary>
        /// Fractional levels; for example, level 3 with 40/100 exp is 3.4.
        /// </summary>
        float targetLv;
        float nowLv;
        /// <summary>
        /// SmoothDamp velocity state; it must persist across frames for the easing to stay smooth.
        /// </summary>
        float refSpeed;

        /// <summary>
        /// Denominator of the exp label for the integer level currently being displayed.
        /// </summary>
        int nowLvMaxExp;
        int nowIntLv;
        /// <summary>
        /// Upper clamp for nowIntLv while animating; it is assigned only on the same-info path of
        /// SetData.
        /// </summary>
        int targetIntLv;

        private ComboSkillInfo info;
        ComboSkillLevel level;

        void Update()
        {
            if (nowLv != targetLv)
            {
                // SmoothDamp approaches the target only asymptotically, so the snap below within
                // 0.001 is what makes the equality checks here and at the end of this block
                // succeed and stop the animation.
                nowLv = Mathf.SmoothDamp(nowLv, targetLv , ref refSpeed, totleTime);
                if (Mathf.Abs(nowLv - targetLv) < 0.001)
                {
                    nowLv = targetLv;
                }
                // The integer part changed, so the displayed level crossed a boundary and the exp
                // span has to be recomputed.
                if (nowIntLv != (int) nowLv)
                {
                    if (nowIntLv < (int) nowLv)
                    {
                       // The effect plays only when the level goes up, not down.
                       ShowExpEffect();  
                    }
                    // The clamp matters when exp is full and targetLv is Level+1: for Level 5
                    // nowLv reaches 6, nowIntLv stays 5, and the bar fraction becomes 1 (a full
                    // bar) instead of wrapping to 0.
                    nowIntLv = Mathf.Min((int)nowLv, targetIntLv);
                    // At MinLevel the span is GetExpByLevel of that level itself, at the current
                    // level it is NowLevelMaxExp, and in between it is GetExpByLevel of this level
                    // minus that of the previous one.
                    if (nowIntLv == level.MinLevel)
                    {
                        nowLvMaxExp = level.GetExpByLevel(nowIntLv);
                    }
                    else if ((AntiCheatValue.cint)nowIntLv == level.Level)
                    {
                        nowLvMaxExp = level.NowLevelMaxExp;
                    }
                    else
                    {
                        nowLvMaxExp = level.GetExpByLevel(nowIntLv) - level.GetExpByLevel(nowIntLv - 1);
                    }
                }
                progress.value = nowLv - nowIntLv;
                // Shows interpolated exp during the animation; for example, a span of 200 at
                // fraction 0.25 shows "50/200".
                labExp.text = Mathf.RoundToInt(Mathf.Lerp(0, nowLvMaxExp, nowLv - nowIntLv)) + "/" + nowLvMaxExp;

                // Once the animation has settled, exact values from level replace the interpolated
                // text.
                if (nowLv == targetLv)
                {
                    // At MaxLevel with no further level data, the bar shows the full-level text
                    // and a filled initExp instead of numbers.
                    if (nowIntLv == level.MaxLevel && level.NextLevelData == null)
                    {
                        labExp.text = "已升级至满级";
                        initExp.value = 1;
                        return;
                    }

                    labExp.text = level.NowLevelExp + "/" + level.NowLevelMaxExp;
                    progress.value = initExp.value = (float) level.NowLevelExp/level.NowLevelMaxExp;
                }
            }
        }

        /// <summary>
        /// A different info resets the display immediately, while the same info again animates from
        /// the current position toward the new values read from level.
        /// </summary>
        public void SetData(ComboSkillInfo _info)
        {
            if (info != _info)
            {
                info = _info;
                level = info.Level;
                if (level.IsMaxExp)
                {
                    // Full exp is shown as Level+1, so the bar appears full rather than empty.
                    targetLv = nowLv = (int) level.Level + 1;
                }
                else
                {
                    targetLv = nowLv = (int)level.Level + (float)level.NowLevelExp / level.NowLevelMaxExp;
                }
                nowIntLv = (int) level.Level;
                nowLvMaxExp = level.NowLevelMaxExp;
                progress.value = (float) level.NowLevelExp/level.NowLevelMaxExp;
                // Both values were just assigned the same number, so this block runs on every new
                // info.
                if (nowLv == targetLv)
                {
                    if (level.NextLevelData == null)
                    {
                        labExp.text = "已升级至满级";
                        initExp.value = 1;
                        // This early return also skips the level labels at the end of the method.
                        return;
                    }
                    labExp.text = level.NowLevelExp + "/" + level.NowLevelMaxExp;
                    progress.value = initExp.value = (float)level.NowLevelExp / level.NowLevelMaxExp;
                }
            }
            else
            {
                // Same info, so only the targets change and Update animates the difference.
                targetIntLv = (int)level.Level;
                if (level.IsMaxExp)
                {
                    targetLv = (int)level.Level + 1;
                }
                else
                {
                    targetLv = (int)level.Level + (float)level.NowLevelExp / level.NowLevelMaxExp;
                }
            }
            labNowLv.text = level.DisplayNowLevel;
            labNextLv.text = level.DisplayNextLevel;
        }

        /// <summary>
        /// Snaps the bar to the given level with no animation; unlike SetData, full exp maps to
        /// Level rather than Level+1.
        /// </summary>
        public void ShowInitExp(ComboSkillLevel _level)
        {
            if (level != _level)
            {
                level = _level;
            }
            if (level.IsMaxExp)
            {
                targetLv = nowLv = (int)level.Level;
            }
            else
            {
                targetLv = nowLv = (int)level.Level + (float)level.NowLevelExp / level.NowLevelMaxExp;
            }
            nowIntLv = (int)level.Level;
            nowLvMaxExp = level.NowLevelMaxExp;
            if (level.NextLevelData == null)
            {
                labExp.text = "已升级至满级";
                initExp.value = 1;
                IsShowInitExp(true);
            }
            else
            {
                labExp.text = level.NowLevelExp + "/" + level.NowLevelMaxExp;
                progress.value = initExp.value = (float)level.NowLevelExp / level.NowLevelMaxExp;
                IsShowInitExp(false);
            }
            labNowLv.text = level.DisplayNowLevel;
            labNextLv.text = level.DisplayNextLevel;
        }

        /// <summary>
        /// Shows exactly one of the two bars, either initExp or the progress foreground.
        /// </summary>
        public void IsShowInitExp(bool isShow)
        {
            initExp.gameObject.SetActive(isShow);
            progress.foregroundWidget.gameObject.SetActive(!isShow);
        }

        public void ShowExpEffect()
        {
            if (effectGo == null)
            {
                // The effect is instantiated once under this transform; later calls only
                // reactivate the same object.
                effectGo = GameObject.Instantiate(effectPrefab);
                effectGo.transform.SetParent(transform);
                effectGo.transform.localScale = Vector3.one;
                effectGo.transform.localPosition = Vector3.zero;
            }
            effectGo.SetActive(true);
        }
    }
}
